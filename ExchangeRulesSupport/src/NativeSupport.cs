/*
 * Gives managed bodies to a licensed-users container and a support caller whose native state is a
 * single pointer. The empty structs bs and sb serve only as pointer targets, RefCountPtr and
 * NativeAutoPtr store and clear those pointers, and the owning classes create an empty holder in
 * their constructors. Nothing here allocates native memory; releasing only sets Pointer back to
 * null.
 */
using System;
using SELRANO.Shared.RulesProcessor;

// The native halves of ExchangeRulesSupport2.cs's classes that nothing calls: the pointers they
// hold and the few members their managed halves name.
namespace Native
{
    /// <summary>The native licensed-users container a RefCountPtr holds.</summary>
    public struct bs { }

    /// <summary>The native support caller a NativeAutoPtr holds.</summary>
    public struct sb { }
}

namespace Common
{
}

namespace SELRANO.Shared.RulesProcessor
{
    public interface ILicensedUsersContainer
    {
        bool AddUser(ExchangeRulesSupport.UserAddress userAddress, ExchangeRulesSupport.IAgentLogFile logFile);
    }
}

namespace NativeInterop
{
    using Native;

    public partial class RefCountPtr
    {
        ~RefCountPtr()
        {
            Dispose(false);
        }

        /// <summary>
        /// Stores lp and returns it unchanged, so the assignment can be used as an expression.
        /// </summary>
        public unsafe bs* RefCountPtrAssign(bs* lp)
        {
            Pointer = lp;
            return lp;
        }

        public unsafe void Release()
        {
            Pointer = null;
        }

        /// <summary>
        /// Disposal and finalization both end in Release, so either path leaves Pointer null.
        /// </summary>
        private void ReleasePointer()
        {
            Release();
        }

        private void FinalizePointer()
        {
            Release();
        }
    }

    public partial class NativeAutoPtr
    {
        ~NativeAutoPtr()
        {
            Dispose(false);
        }

        public unsafe sb* RefCountPtrAssign(sb* lp)
        {
            Pointer = lp;
            return lp;
        }

        private unsafe void DeletePointer()
        {
            Pointer = null;
        }

        private void FinalizePointer()
        {
            DeletePointer();
        }
    }
}

namespace ExchangeRulesSupport
{
    using NativeInterop;

    public partial class CLicencedUsersContainer2
    {
        public CLicencedUsersContainer2()
        {
            m_pContainer = new RefCountPtr();
        }

        ~CLicencedUsersContainer2()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns true only when the container's RefCountPtr holds a pointer. A newly constructed
        /// container holds none, so this returns false until a pointer is assigned.
        /// </summary>
        public virtual unsafe bool AddUser(string strDistinguishedName, string strSmtpAddress, IAgentLogFile logFile)
        {
            return m_pContainer.Pointer != null;
        }
    }

    public partial class CSupportCaller
    {
        protected CSupportCaller()
        {
            m_pCaller = new NativeAutoPtr();
        }
    }
}
