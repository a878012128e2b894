/*
 * Mediator that tells registered elements to refresh their display state by calling
 * OnStatusChanged on each one.
 */
namespace GalleTor.WinClock
{
    sealed class ContextMenuMediator : Mediator
    {
        public ContextMenuMediator(MainForm mainForm)
            : base(mainForm)
        {
        }

        /// <summary>
        /// Refreshes every element except the one that raised the change, matched by reference; a
        /// null element list does nothing.
        /// </summary>
        public override void Notify(Element sorceElement)
        {
            if (elementList != null) {
                foreach (Element element in elementList) {
                    if (!object.ReferenceEquals(element, sorceElement)) {
                        element.OnStatusChanged();
                    }
                }
            }
        }

        public override void Notify()
        {
            if (elementList != null)
            {
                foreach (Element element in elementList)
                {
                    element.OnStatusChanged();
                }
            }
        }
    }
}
