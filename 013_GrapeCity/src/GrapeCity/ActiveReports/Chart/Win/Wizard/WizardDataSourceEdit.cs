/*
 * Lets a chart wizard page pick, create or edit the component that feeds the preview chart. The
 * WizardForm setter must run first: it stores the wizard, seeds the combo and takes the preview's
 * current ParentHost as the starting data source. Picking a combo entry either creates and
 * configures a new adapter or looks up an existing component by name. Either path then clears the
 * series bindings, assigns the new source to the preview and notifies the wizard. Members and
 * NumericMembers read field lists from whatever source is current.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using GrapeCity.ActiveReports.Chart.Win.Globalization;
using VELROVEX.ActiveReports.Chart.Win.Support;

namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
    internal partial class WizardDataSourceEdit : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Full type names used to create adapters and to tell whether a component is one of these
        /// adapters.
        /// </summary>
        private const string SqlDataAdapterName = "System.Data.SqlClient.SqlDataAdapter";
        private const string OdbcDataAdapterName = "System.Data.Odbc.OdbcDataAdapter";
        private const string OledbDataAdapterName = "System.Data.OleDb.OleDbDataAdapter";

        private WizardForm wizardForm;
        private IComponent currentDataSource;

        public WizardDataSourceEdit()
        {
            this.InitializeComponent();
            // Set after InitializeComponent so it replaces any font applied from resources.
            this.Font = DefaultFontFactory.DefaultWinFormsFont;
            buttonEditDataSource.Text = strings.wDataSource_EditDataSource;
            toolTip.SetToolTip(buttonEditDataSource, strings.wDataSource_EditDataSource2);
        }

        /// <summary>
        /// The order matters: combo indices 0 to 2 select these entries by position.
        /// </summary>
        private static readonly string[] AdaptersNames =
        {
            SqlDataAdapterName, 
            OdbcDataAdapterName, 
            OledbDataAdapterName
        };

        /// <summary>
        /// Null when no source is chosen; otherwise the member list from BindingUtil with its flag
        /// false.
        /// </summary>
        public ArrayList Members { get { return currentDataSource == null ? null : BindingUtil.GetDataMembers(currentDataSource, false); } }

        /// <summary>
        /// Same list as Members, but with the BindingUtil flag set to true.
        /// </summary>
        public ArrayList NumericMembers { get { return currentDataSource == null ? null : BindingUtil.GetDataMembers(currentDataSource, true); } }

        /// <summary>
        /// Runs the designer's first verb on the current source, then tells the wizard the source
        /// may have changed.
        /// </summary>
        private void buttonEditDataSource_Click(object sender, EventArgs e)
        {
            IDesigner designer = wizardForm.DesignerHost.GetDesigner(currentDataSource);
            if (designer != null && designer.Verbs.Count > 0)
            {
                designer.Verbs[0].Invoke();
                wizardForm.OnDataSourceChanged(this);
            }
        }

        private void comboBoxDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the seeding done in the WizardForm setter and any time no designer host is
            // available.
            if (isFillingDataSourceCombo || wizardForm.DesignerHost == null)
                return;

            switch (comboBoxDataSource.SelectedIndex)
            {
                case 0:
                case 1:
                case 2: // Add new data adapter
                    {
                        bool bSourceHasCommand = false;
                        var comp = BindingHelper.CreateComponent(AdaptersNames[comboBoxDataSource.SelectedIndex], wizardForm.DesignerHost);
                        if (comp != null)
                        {
                            var designer = wizardForm.DesignerHost.GetDesigner(comp);
                            if (designer != null && designer.Verbs.Count > 0)
                            {
                                designer.Verbs[0].Invoke();
                            }
                            // A new adapter is kept only if the designer left it with non-empty
                            // select command text.
                            if (comp is DbDataAdapter adapter && adapter.SelectCommand != null && adapter.SelectCommand.CommandText.Length > 0)
                            {
                                bSourceHasCommand = true;
                            }
                        }

                        if (bSourceHasCommand)
                        {
                            currentDataSource = comp;
                            // Setting SelectedItem can raise this event again; that nested call
                            // goes to the default branch, which returns because the component is
                            // already current.
                            comboBoxDataSource.Items.Add(comp.Site.Name);
                            comboBoxDataSource.SelectedItem = comp.Site.Name;
                        }
                        else
                        {
                            currentDataSource = null;
                            if (comp != null)
                            {
                                // Removes the unconfigured adapter so it is not left in the
                                // designer container.
                                wizardForm.DesignerHost.DestroyComponent(comp);
                            }
                            comboBoxDataSource.SelectedItem = CDATASOURCE_NONE;
                        }
                        break;
                    }
                default: // Existing component selected
                    // Looks up the component by its site name; reselecting the current source
                    // returns early, so existing series bindings are kept.
                    if (currentDataSource != wizardForm.DesignerHost.Container.Components[(string)comboBoxDataSource.SelectedItem])
                        currentDataSource = wizardForm.DesignerHost.Container.Components[(string)comboBoxDataSource.SelectedItem];
                    else
                        return;
                    break;
            }

            buttonEditDataSource.Enabled = currentDataSource != null && AdaptersNames.Contains(currentDataSource.GetType().FullName);
            // Old member names may not exist in the new source, so every series binding is cleared
            // before the swap.
            foreach (Series s in wizardForm.PreviewControl.Series)
            {
                s.ValueMemberX = string.Empty;
                s.ValueMembersY = string.Empty;
            }
            try
            {
                wizardForm.PreviewControl.DataSource = currentDataSource;
                wizardForm.OnDataSourceChanged(this);
            }
            catch (Exception ex)
            {
                // Failures from assigning the source or notifying the wizard are reported here
                // rather than thrown.
                MessageBox.Show(wizardForm, string.Format(strings.wDataSource_MessageCannotCreateDataSource, ex.Message), wizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// True only while the WizardForm setter is filling the combo.
        /// </summary>
        private bool isFillingDataSourceCombo;

        public WizardForm WizardForm
        {
            set
            {
                wizardForm = value;
                isFillingDataSourceCombo = true;
                comboBoxDataSource.Enabled = false;
                comboBoxDataSource.Items.Add("(none)");
                currentDataSource = wizardForm.PreviewControl.ParentHost as IComponent;
                buttonEditDataSource.Enabled = currentDataSource != null && AdaptersNames.Contains(currentDataSource.GetType().FullName);
                isFillingDataSourceCombo = false;
            }
        }

    }
}
