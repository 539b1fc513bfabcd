/*
 * Static helpers for the chart designer's controls: filling a combo box while keeping its
 * selection, and turning a type's static int fields into NamedValue entries. They also swap the
 * control hosted in a parent, copy a graph through an XML round trip, and build display labels,
 * localized enum captions and unique item names. DisplayItem and NamedValue wrap values for list
 * controls, showing a caption through ToString while comparing by value.
 */
using Res = GrapeCity.ActiveReports.Chart.Win.Globalization.strings;

namespace VELROVEX.ActiveReports.Chart.Win.Support
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Diagnostics;
    using System.Xml;
    using System.Text;
    using System.Collections.Generic;
    using GrapeCity.ActiveReports.Chart.Win.Designer;
    using GrapeCity.ActiveReports.Chart.Win;
    using GrapeCity.ActiveReports.Chart;
    using GrapeCity.ActiveReports.Chart.Exchange;

    internal sealed class ChartUiHelpers
    {
        private ChartUiHelpers() {}
        public const string CNONE_LISTITEM = "(none)";
        /// <summary>
        /// The old selection is kept only if src still contains it. Otherwise the none entry at
        /// index 0 is selected when bNone is set, and nothing is selected when it is not. A null
        /// src leaves just the none entry, unselected.
        /// </summary>
        public static void FillComboBox(IList src, ComboBox dst, bool bNone)
        {
            object oValue = dst.SelectedItem;
            dst.Items.Clear();
            if(bNone) dst.Items.Add(Res.CNONE_LISTITEM);
            if(src != null)
            {
                foreach(Object n in src)
                {
                   dst.Items.Add(n);
                }
                if(oValue == null || !src.Contains(oValue))
                {
                    if(bNone) dst.SelectedIndex = 0;
                }
                else dst.SelectedItem = oValue;
            }
        }

        /// <summary>
        /// Takes each public static field and unboxes its value to int, so int constants and
        /// int-backed enum members work, while a field of another type throws InvalidCastException.
        /// </summary>
        public static Object[] GetIntConstants(Type type)
        {
            MemberInfo[] members = type.GetMembers();
            ArrayList list = new ArrayList();
            for(int i = 0; i < members.Length; ++i)
            {
                MemberInfo member = members[i];
                if(member.MemberType == MemberTypes.Field)
                {
                    FieldInfo fieldInfo = member as FieldInfo;
                    if(fieldInfo != null && fieldInfo.IsStatic)
                        list.Add(new NamedValue(fieldInfo.Name, (int)fieldInfo.GetValue(null)));
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Removes from the end so the remaining indices stay valid; removed controls are not
        /// disposed here. A null support just empties parent.
        /// </summary>
        public static void ReplaceHostedControl(Control parent, Control support)
        {
            parent.SuspendLayout();
            for(int i = parent.Controls.Count - 1; i >= 0; --i)
                parent.Controls.Remove(parent.Controls[i]);
            if(support != null)
            {
                parent.Controls.Add(support);
                support.Dock = DockStyle.Fill;
            }
            parent.ResumeLayout(true);
        }

        public static SharpGraph CloneGraph(SharpGraph src)
        {
            SharpGraph newControl = new SharpGraph(null);
            CopyGraph(src, newControl);

            return newControl;
        }

        /// <summary>
        /// The source is written into a detached XML element and read back into the destination
        /// between BeginInit and EndInit, with EndInit in finally so it runs even when loading
        /// fails. The destination's IsDesignMode is read first and restored after loading. Load
        /// errors appear in a message box instead of propagating.
        /// </summary>
        public static void CopyGraph(SharpGraph srcControl, SharpGraph dstControl)
        {
            // save old control to xml document
            XmlDocument doc = new XmlDocument();
            XmlElement ctrl = doc.CreateElement("srcControl");

            Persistence.ToXml((ISharpGraph)srcControl, ctrl, true);
            try
            {
                bool isDesignMode = dstControl.IsDesignMode;
                dstControl.BeginInit();
                Persistence.FromXml((ISharpGraph)dstControl, ctrl);
                dstControl.DataSource = srcControl.DataSource;
                dstControl.IsDesignMode = isDesignMode;
                dstControl.SetCanvasFactory(srcControl.CanvasFactory);

            }
            catch(Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    string.Format(Res.bqd, ex.Message, ex.StackTrace, ex.ToString()),
                    String.Format(Res.bqe),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                dstControl.EndInit();
            }
        }

        /// <summary>
        /// A non-empty localized label under the formatted key wins. Otherwise a space goes before
        /// each capital after the first character, e.g. "DrawOnTop" becomes "Draw On Top". An
        /// n-character input yields at most 2n-1 characters, within the builder's 2n limit.
        /// </summary>
        public static string GetDisplayLabel(string _S)
        {
            string formatted = string.Format(Res.bsf, _S);

            string resName;

            resName = Res.ResourceManager.GetString(formatted);
            if(resName != null && resName.Length > 0)
                return resName;

            // localization failed let's make name prettier
            StringBuilder newName = new StringBuilder(_S.Length, _S.Length * 2);

            foreach(char ch in _S)
            {
                if(char.IsUpper(ch) && newName.Length > 0)
                    newName.Append(' ');
                newName.Append(ch);
            }

            return newName.ToString();
        }

        public static string GetNameFromEditor(string itemTypeName, CollectionEditor collMgr)
        {
            if(collMgr != null && collMgr.ItemList != null)
                return MakeUniqueName(itemTypeName, collMgr.ItemList);
            else
                return itemTypeName;
        }

        /// <summary>
        /// Counting starts at names.Count + 1 and rises until the name is unused among the items'
        /// ToString values, compared case-sensitively. With "Wall1" and "Wall3" and type "Wall",
        /// count 2 gives "Wall3", which is taken, so "Wall4" is returned.
        /// </summary>
        public static string MakeUniqueName(string itemTypeName, IList names)
        {
            ArrayList collection = new ArrayList(names.Count);
            for(int i = 0; i < names.Count; ++i)
            {
                collection.Add(names[i].ToString());
            }

            string resultName;
            int count = names.Count;

            while(true)
            {
                count++;
                resultName = itemTypeName + count.ToString();
                if(!collection.Contains(resultName)) break;
            }
            return resultName;
        }

        /// <summary>
        /// Wraps an enum value for list controls; its caption is looked up on the first ToString
        /// call and cached.
        /// </summary>
        public class DisplayItem
        {
            private object _val;
            private string _caption;

            private Type _enumType;
            public DisplayItem(object value, Type enumType)
            {
                _val = value;
                _enumType = enumType;
                _caption = string.Empty;
            }

            public object Value => _val;

            public override string ToString()
            {
                if(_caption.Length == 0) { _caption = GetDisplayName(_val, _enumType); }
                return _caption;
            }

            public override bool Equals(object obj)
            {
                // Also accepts a plain value of the wrapped enum type, comparing it with Value;
                // GetHashCode uses the same value.
                if(obj is DisplayItem dm) return Value.Equals(dm.Value);
                else if(obj.GetType() == _enumType) return Value.Equals(obj);
                return base.Equals(obj);
            }
            public override int GetHashCode()
            {
                return _val.GetHashCode();
            }
            public static string GetDisplayName(object oe, Type ot)
            {
                string retVal = oe.ToString();
                // Builds the key from the enum type's name and the value's text, and falls back to
                // that text when no non-empty resource exists.
                string key = string.Format(Res.bse, ot.Name, retVal);
                string localized = Res.ResourceManager.GetString(key);
                if(localized != null && localized.Length > 0) retVal = localized;
                return retVal;
            }
        }

        /// <summary>
        /// The same array instance is handed to every caller, so changing one element changes it
        /// for all.
        /// </summary>
        static readonly string[] stdLabelsFormats = new string[] { string.Empty, "N0", "N2", "D", "d" };

        public static string[] GetStdLabelsFormats()
        {
            return stdLabelsFormats;
        }

        /// <summary>
        /// Sets Size one higher and then back, leaving the value unchanged while passing through
        /// the setter twice.
        /// </summary>
        public static void PulseMarkerSize(Marker axis)
        {
            axis.Size = axis.Size + 1;
            axis.Size = axis.Size - 1;
        }
    }

    /// <summary>
    /// Pairs a name with an int; ToString shows the name in lists, and equality and hashing use
    /// both name and value.
    /// </summary>
    internal sealed class NamedValue
    {
        public string Name;
        public int Value;
        public NamedValue(string str, int cons)
        {
            Name = str;
            Value = cons;
        }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            NamedValue item = obj as NamedValue;
            if(item == null) return false;
            return item.Value == this.Value && item.Name == this.Name;
        }
        public override int GetHashCode()
        {
            return Value.GetHashCode() ^ Name.GetHashCode();
        }
    }
}
