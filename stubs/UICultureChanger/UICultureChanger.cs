// Stand-in for the third-party Troschuetz.UICultureChanger component, which no package registry
// serves: a small replacement written from its one caller, LanguageElement. It switches the UI
// culture and re-applies the added forms' localized resources.
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Troschuetz
{
    public class UICultureChanger
    {
        private readonly List<Form> forms = new List<Form>();

        public bool ApplyLocation { get; set; }
        public bool ApplyRightToLeft { get; set; }
        public bool ApplyRightToLeftLayout { get; set; }
        public bool ApplySize { get; set; }
        public bool ApplyText { get; set; }
        public bool ApplyToolTip { get; set; }

        public void AddForm(Form form)
        {
            forms.Add(form);
        }

        /// <summary>
        /// Makes culture the thread's UI culture, then re-applies, from each added form's
        /// resources in that culture, the enabled properties of the form, of its named controls
        /// and of the named items of its context menu.
        /// </summary>
        public void ApplyCulture(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentUICulture = culture;
            foreach (Form form in forms)
            {
                ComponentResourceManager resources = new ComponentResourceManager(form.GetType());
                Apply(resources, culture, form, "$this");
                ApplyToControls(resources, culture, form.Controls);
                if (form.ContextMenuStrip != null)
                {
                    ApplyToItems(resources, culture, form.ContextMenuStrip.Items);
                }
            }
        }

        private void ApplyToControls(ComponentResourceManager resources, CultureInfo culture, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                Apply(resources, culture, control, control.Name);
                ApplyToControls(resources, culture, control.Controls);
            }
        }

        private void ApplyToItems(ComponentResourceManager resources, CultureInfo culture, ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                Apply(resources, culture, item, item.Name);
                ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
                if (dropDownItem != null)
                {
                    ApplyToItems(resources, culture, dropDownItem.DropDownItems);
                }
            }
        }

        private void Apply(ComponentResourceManager resources, CultureInfo culture, object component, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(component);
            foreach (string property in EnabledProperties())
            {
                object value = resources.GetObject(name + "." + property, culture);
                PropertyDescriptor descriptor = properties[property];
                if (value != null && descriptor != null)
                {
                    descriptor.SetValue(component, value);
                }
            }
        }

        private IEnumerable<string> EnabledProperties()
        {
            if (ApplyText) yield return "Text";
            if (ApplyLocation) yield return "Location";
            if (ApplySize) yield return "Size";
            if (ApplyRightToLeft) yield return "RightToLeft";
            if (ApplyRightToLeftLayout) yield return "RightToLeftLayout";
            if (ApplyToolTip) yield return "ToolTipText";
        }
    }
}
