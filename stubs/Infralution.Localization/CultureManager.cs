// Stands in for Infralution's CultureManager (Infralution.Localization), which no package registry
// serves: it switches the UI culture and re-applies the texts that the managed form's own resources
// hold for the form, every control in it and the dropdowns' items.
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Infralution.Localization
{
    public class CultureManager : Component
    {
        private static readonly List<CultureManager> _managers = new List<CultureManager>();

        public CultureManager(IContainer container)
        {
            container.Add(this);
            _managers.Add(this);
        }

        public Control ManagedControl { get; set; }

        public static CultureInfo ApplicationUICulture
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
            set
            {
                Thread.CurrentThread.CurrentUICulture = value;
                foreach (CultureManager manager in _managers)
                {
                    if (manager.ManagedControl != null)
                    {
                        // The texts first: a dropdown's handlers may read them when its selection is restored.
                        ComponentResourceManager resources = new ComponentResourceManager(manager.ManagedControl.GetType());
                        Apply(resources, manager.ManagedControl, "$this", false);
                        Apply(resources, manager.ManagedControl, "$this", true);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            _managers.Remove(this);
            base.Dispose(disposing);
        }

        private static void Apply(ComponentResourceManager resources, Control control, string name, bool items)
        {
            string text = resources.GetString(name + (items ? ".Items" : ".Text"));
            ComboBox combo = control as ComboBox;
            if (!items && text != null)
            {
                control.Text = text;
            }
            else if (combo != null && text != null)
            {
                int selected = combo.SelectedIndex;
                combo.Items.Clear();
                for (int i = 1; text != null; i++)
                {
                    combo.Items.Add(text);
                    text = resources.GetString(name + ".Items" + i);
                }
                combo.SelectedIndex = selected;
            }
            foreach (Control child in control.Controls)
            {
                Apply(resources, child, child.Name, items);
            }
        }
    }
}
