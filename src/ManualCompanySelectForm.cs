/*
 * Works out which company is in use. It first asks the configured web service for the company
 * list, records any new names in the known companies and returns at once when exactly one company
 * comes back. Failing that, a saved company wins, and only then is this modal dialog shown with
 * the web-service and known companies. The Select button can store the choice as the saved
 * company, and the closing handler refuses to close until Select was pressed with non-empty combo
 * text.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NavXtender.Forms
{
    public partial class ManualCompanySelectForm : Form
    {
        //true once a company has been selected, and the select button hit
        private bool acceptClose = false;

        //constructor
        public ManualCompanySelectForm()
        {
            InitializeComponent();
            Icon = Properties.Resources.NavXtender;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AcceptButton = UI_btn_accept;
            MinimizeBox = false;
            MaximizeBox = false;
            UI_lbl_message.Text =
                "The company in use could not be automatically determined." +
                "\nPlease select or enter the current company in use:";
            Program.log.Debug("Manual Company Selection launched.");
        }


        //APIS
        public string GetCompany(NavParent parent)
        {
            // Stays null when no web service is configured or the call fails, so that branch is
            // skipped.
            List<string> companies = null;

            try
            {
                if (!string.IsNullOrEmpty(NavXtender.config.webservice))
                {
                    string message = "Company webservice call:";
                    companies = new WebService(NavXtender.config.webservice).GetCompanies();
                    if (companies != null)
                    {
                        // Web-service companies go into the combo first, ahead of the known
                        // companies added later, which skip names already present.
                        UI_combo_company.Items.AddRange(companies.ToArray());
                        foreach (string company in companies)
                        {
                            message += "\n\t" + company;

                            //update known companies if necessary
                            if (!NavXtender.config.knownCompanies.Contains(company))
                            {
                                // Every newly seen company is stored and the config saved right
                                // away, even if the method later returns early.
                                NavXtender.config.knownCompanies.Add(company);
                                NavXtender.config.Save(Properties.Settings.Default.ConfigPath, true);
                            }
                        }

                        // With a result such as ["CRONUS"], that name is returned with no
                        // saved-company check and no dialog, and the company list message is never
                        // logged.
                        if (companies.Count == 1)
                        {
                            Program.log.Debug("Only 1 company returned from Webservice. Assuming: " + companies[0]);
                            return companies[0];
                        }
                    }

                    Program.log.Debug(message);
                }

            }
            catch (Exception ex)
            {
                // Any failure here falls through to the saved company and the dialog; items
                // already added to the combo stay.
                Program.log.Error("GetCompanies Failed", ex);
            }

            // The saved company is used only when the web service didn't settle it with a single
            // result.
            if (!string.IsNullOrEmpty(NavXtender.config.saveCompany))
            {
                Program.log.Debug("Using saved company: " + NavXtender.config.saveCompany);
                return NavXtender.config.saveCompany;
            }

            //add the known companies to combo
            foreach (string company in NavXtender.config.knownCompanies)
            {
                if (!UI_combo_company.Items.Contains(company))
                {
                    UI_combo_company.Items.Add(company);
                }
            }

            // pick 1st company if there are any in the combo
            if (UI_combo_company.Items.Count > 0)
            {
                // Preselecting the first item lets the user press Select without typing; with an
                // empty combo the user must enter a name.
                UI_combo_company.SelectedIndex = 0;
            }

            //launch dialog
            try
            {
                // Blocks until the closing handler allows the form to close.
                ShowDialog();
            }
            catch (Exception ex)
            {
                Program.log.Error(ex);
            }

            // The combo's Text holds either the selected item or whatever the user typed.
            return UI_combo_company.Text;
        }

        private void UI_btn_accept_Click(object sender, EventArgs e)
        {
            if (UI_chkbox_saveCompany.Checked)
            {
                DialogResult result =
                    MessageBox.Show("This will always assume company \"" + UI_combo_company.Text +
                                    "\" is in use. If you only have 1 company, this is fine. " +
                                    "If you change companies in NAV RTC, it may store files in the wrong location." +
                                    "\nAre you sure?",
                                    "NavXtender", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (result == DialogResult.No)
                {
                    UI_chkbox_saveCompany.Checked = false;
                    // acceptClose is left false and the dialog stays open, so the user can choose
                    // again.
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    NavXtender.config.saveCompany = UI_combo_company.Text;
                    NavXtender.config.Save(Properties.Settings.Default.ConfigPath, false);
                }
            }

            // Must be set before Close so the FormClosing handler lets the form close.
            acceptClose = true;
            Close();
        }

        private void ManualCompanySelectForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Blocks closing by the title bar, and also by Select with empty text; resetting the
            // flag means the next close again needs the Select button.
            if (!acceptClose || string.IsNullOrEmpty(UI_combo_company.Text))
            {
                MessageBox.Show("A company must be selected or entered in order for NavXtender to store files in the correct location.",
                    "NavXtender", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                acceptClose = false;
            }
        }
    }
}
