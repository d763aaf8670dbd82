using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// The recipients of a message, in the order they were added.
    /// </summary>
    public interface IRecipientsCollection : IEnumerable<IEmailPerson>
    {
        void Add(IEmailPerson item);

        void Clear();

        void ForEach(Action<IEmailPerson> action);

        IEmailPerson this[int iIndex] { get; }

        int Count { get; }
    }
}
