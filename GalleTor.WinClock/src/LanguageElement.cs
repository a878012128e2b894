/*
 * Menu element that builds one submenu item per supported language, switches the UI culture when
 * one is clicked, and keeps the matching item checked. A click stores the item's culture name in
 * the clock options and sets the resource culture. It then reapplies text, size, layout and
 * tooltips to the main form, asks each registered localizable object to relocalize, and finally
 * refreshes the check marks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

using Troschuetz;

using GalleTor.Core;

namespace GalleTor.WinClock
{
	internal class LanguageElement : Element
	{
		/// <summary>
		/// Maps the exact menu caption, mnemonic ampersand included, to a culture name; captions
		/// act as keys both when building items and when handling clicks.
		/// </summary>
		static readonly Dictionary<string, string> languageDictionary;
		UICultureChanger uiCultureChanger;
		
		static LanguageElement()
		{
			languageDictionary = new Dictionary<string, string>();
            languageDictionary.Add("&English", "en-US");
            languageDictionary.Add("简体中文(&C)", "zh-CHS");
		}
		
		public LanguageElement(Mediator mediator, ICommand command)
			: base(mediator, command)
		{
			// The command's source must be a ToolStripMenuItem; its dropdown receives one child
			// per dictionary entry.
			ToolStripMenuItem menuItemLanguage = command.Source as ToolStripMenuItem;
			foreach (KeyValuePair<string, string> kvp in languageDictionary) {
				ToolStripMenuItem languageChildItem = new ToolStripMenuItem(kvp.Key);
				languageChildItem.Click += MenuItemOnClick;
				menuItemLanguage.DropDownItems.Add(languageChildItem);
			}
			uiCultureChanger = new UICultureChanger();
            uiCultureChanger.ApplyLocation = true;
            uiCultureChanger.ApplyRightToLeft = true;
            uiCultureChanger.ApplyRightToLeftLayout = true;
            uiCultureChanger.ApplySize = true;
            uiCultureChanger.ApplyText = true;
            uiCultureChanger.ApplyToolTip = true;
            uiCultureChanger.AddForm(mainForm);
        }

		
		protected override void OnExecute()
		{
		}

		
		protected internal override void OnStatusChanged()
		{
            ToolStripMenuItem menuItemLanguage = this.Source as ToolStripMenuItem;
            foreach (ToolStripMenuItem item in menuItemLanguage.DropDownItems) {
                // Only the item whose culture equals the stored language is checked, e.g. Language
                // "zh-CHS" checks the Chinese caption and unchecks "&English".
                item.Checked = languageDictionary.ContainsKey(item.Text) &&
                    String.Equals(languageDictionary[item.Text], this.clockOpt.Language);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                ToolStripMenuItem menuItemLanguage = this.Source as ToolStripMenuItem;
                foreach (ToolStripMenuItem item in menuItemLanguage.DropDownItems) {
                    item.Click -= MenuItemOnClick;
                }
				// Empties the shared localizable list when this element is disposed.
				ResourceService.LocalizeList.Clear();
			}
            base.Dispose(disposing);
        }

        private void MenuItemOnClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (languageDictionary.ContainsKey(item.Text))
            {
                clockOpt.Language = languageDictionary[item.Text];
                ResourceService.ResourceCulture = new CultureInfo(clockOpt.Language);
                uiCultureChanger.ApplyCulture(ResourceService.ResourceCulture);
                foreach (ILacalizable localizable in ResourceService.LocalizeList)
                {
                    localizable.Localize();
                }
                this.OnStatusChanged();
            }
        }
	}
}
