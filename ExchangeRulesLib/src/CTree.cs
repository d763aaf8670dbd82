/*
 * A minimal generic tree: each node holds one data item, which is null for the parameterless
 * constructor, and an append-only list of children. AddChild returns the new child so that callers
 * can keep nesting under it. The node list only supports adding and enumeration in insertion
 * order, and nodes keep no link back to their parent.
 */
using System.Collections.Generic;
using System.Collections;

namespace ExchangeRulesLib
{
	public class CTreeNode<T> where T:class
	{
		private CTreeNodesList<T> m_children = new CTreeNodesList<T>();
		private T m_data = null;

		public CTreeNode()
		{ }

		public CTreeNode(T data)
		{
			m_data = data;
		}
		
		public CTreeNode<T> AddChild(T data)
		{
			CTreeNode<T> node = new CTreeNode<T>(data);
			m_children.Add(node);
			return node;
		}

		public CTreeNodesList<T> Children
		{
			get { return m_children; }
		}

		public T Data
		{
			get { return m_data; }
			set { m_data = value; }
		}
	}

	public class CTreeNodesList<T> : IEnumerable<CTreeNode<T>> where T : class 
	{
		private List <CTreeNode<T>> m_items = new List<CTreeNode<T>>();

		public void Add(CTreeNode<T> node)
		{
			m_items.Add(node);
		}

		#region IEnumerable Members

		public IEnumerator<CTreeNode<T>> GetEnumerator()
		{
			return m_items.GetEnumerator();
		}
		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		#endregion
	}
}
