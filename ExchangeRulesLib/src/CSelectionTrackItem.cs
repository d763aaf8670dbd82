using System.Collections.Specialized;

namespace ExchangeRulesLib
{
	/// <summary>
	/// This class is used to build the search tree reporting the way (including all messages) 
	/// the each rule is being checked.
	/// </summary>
	public class CSelectionTrackItem : StringCollection
	{
		public CSelectionTrackItem()
		{
		}

		/// <summary>
		/// Each item is the list of messages for one tree node. This overload starts the list with
		/// one message.
		/// </summary>
		public CSelectionTrackItem(string strData)
		{
			this.Add(strData);
		}

		public void AddMessage(string strData)
		{
			this.Add(strData);
		}
	}
}
