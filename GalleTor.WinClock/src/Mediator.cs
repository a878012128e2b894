using System;
using System.Collections.Generic;
namespace GalleTor.WinClock
{
	/// <summary>
	/// Mediator between menu elements. It owns them and disposes them with itself.
	/// </summary>
	internal abstract class Mediator :IDisposable
	{
		private MainForm mainForm;	// for element
		protected IList<Element> elementList;	// elements in this group
		
		/// <summary>
		/// msg to mediator, mediator deliver to other elements
		/// </summary>
		/// <param name="sorceElement"></param>
		public abstract void Notify(Element sorceElement);
		public abstract void Notify();
		
		public Mediator(MainForm mainForm)
		{
			elementList = new List<Element>();
			this.mainForm = mainForm;
		}
		
		~Mediator()
		{
			// The finalizer passes false so that elements, which have finalizers of their own, are
			// not touched from the finalizer thread.
			Dispose(false);
		}
		
		#region Properties
		public MainForm MainForm
		{
			get{
				return mainForm;
			}
		}
		
		public IList<Element> ElementList
		{
			get{
				return elementList;
			}
		}
		#endregion
		
		public virtual void AddElement(Element element)
		{
			// Newest element first, so implementations iterating this list visit elements in
			// reverse order of creation.
			elementList.Insert(0,element);
		}

		#region Dispose
		protected virtual void Dispose( bool disposing )
		{
			// A second Dispose finds the list already dropped and does nothing.
			if(disposing && elementList != null)
			{
				try{
					// free managed resources here
					foreach(Element element in elementList)
					{
						element.Dispose();
					}
				}finally{
					// The list is cleared and dropped even if an element's Dispose throws. After
					// Dispose, AddElement or iterating throws NullReferenceException.
					elementList.Clear();
					elementList = null;
				}
			}
			
		}
		
		#region IDisposable implementation
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
		#endregion	// Dispose
	}
}
