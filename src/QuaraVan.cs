/*
 * Event handlers for the main window of a mailbox tool, routing menu and button clicks to modal
 * dialogs and web pages. The export handler and the two wizard handlers check the extension field
 * of the loaded file. For "ost" or "ust" they copy shared form state into the dialog before
 * showing it: tempPath, treeView, pd, FolderList, a source path and SoftwareAs. The source path
 * comes from ostPath or ustPath depending on extension, so those fields must be set before these
 * handlers run. Activation handlers pass pd and lc to their dialogs, and closing the form exits
 * the application.
 */
using System;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace QuaraVan
{
    public partial class QuaraVan : Form
    {
        #region Main Form
        /// <summary>
        /// Closing this window ends the whole application, not just this form.
        /// </summary>
        void QuaraVan_FormClosed(object sender, EventArgs e)
        {
            Application.Exit();
        }
        #endregion

        /// <summary>
        /// The Exit menu item ends the application the same way closing the main form does.
        /// </summary>
        void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Shared export entry point, also called by exportButton_Click with null arguments, so
        /// neither sender nor e is read here.
        /// </summary>
        void EmailExport_Click(object sender, EventArgs e)
        {
            // An empty tree means no mailbox is loaded, so export does nothing.
            if(treeView.Nodes.Count == 0) {
                return;
            }
            // For "ost" and "ust" the save dialog gets the current state and the method returns
            // after ShowDialog. ShowDialog blocks until the dialog closes, and
            // SaveOptions_FormClosed is attached before it so it runs on close.
            if(extension == "ost" || extension == "ust") {
                SaveostpstOptions options = new SaveostpstOptions();
                options.StartPosition = FormStartPosition.CenterParent;
                options.tempPath = tempPath;
                options.treeView = treeView;
                options.pd = pd;

                if(extension == "ost") {
                    // Example: an ostPath ending in "mail.ost" gives DestinationStoreName "mail".
                    options.SourceOSTPath = ostPath;
                    options.DestinationStoreName = Path.GetFileNameWithoutExtension(ostPath);
                    options.SoftwareAs = SoftwareAs;
                } else {
                    options.SourceOSTPath = ustPath;
                    options.DestinationStoreName = Path.GetFileNameWithoutExtension(ustPath);
                    options.SoftwareAs = SoftwareAs;
                }
                options.FolderList = FolderList;
                options.FormClosed += new FormClosedEventHandler(SaveOptions_FormClosed);
                options.ShowDialog();
                return;
            }
            // The SecAuth comparisons are reached only when extension is neither "ost" nor "ust".
            // A match with SecAuth.ostExt returns at once.
            if(extension == SecAuth.ostExt) {
                return;
            }
            if(extension == SecAuth.pstExt) {
                // DirectoryInfo.Name takes the last segment of the path in MD0Xm5Mtf8, and the
                // branches below do the same with F6dXUIC5b9 and xsyX3XM2Es. A null or empty path
                // makes the DirectoryInfo constructor throw.
                var name = new DirectoryInfo(MD0Xm5Mtf8).Name;
                if(name == "" || name == null) {
                    name = "Invalid";
                    return;
                }
            } else if(extension == SecAuth.ost) {
                var name = new DirectoryInfo(F6dXUIC5b9).Name;
                if(name == "" || name == null) {
                    name = "Invalid";
                    return;
                }
            } else if(extension == SecAuth.pst) {
                var name = new DirectoryInfo(xsyX3XM2Es).Name;
                if(name == "" || name == null) {
                    name = "Invalid";
                }
            }
        }

        /// <summary>
        /// The activation code dialog receives product data, license and SoftwareAs through setter
        /// calls, then opens modally. ActivationCode_FormClosed runs when it closes.
        /// </summary>
        void activate_Click(object sender, EventArgs e)
        {
            ActivationCodeForm AC = new ActivationCodeForm();
            AC.StartPosition = FormStartPosition.CenterParent;
            AC.SetProduct(pd);
            AC.SetLicense(lc);
            AC.SetSoftwareAs(SoftwareAs);
            AC.FormClosed += new FormClosedEventHandler(ActivationCode_FormClosed);
            AC.ShowDialog();
        }

        void activateSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the activation code dialog, ActivateSoftware takes pd and lc as fields, and
            // ActivateSoftware_Closing handles its close.
            ActivateSoftware AS = new ActivateSoftware();
            AS.StartPosition = FormStartPosition.CenterParent;
            AS.pd = pd;
            AS.lc = lc;
            AS.FormClosed += new FormClosedEventHandler(ActivateSoftware_Closing);
            AS.ShowDialog();
        }

        void getActivationCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item reuses activate_Click, so both paths open the same dialog with the
            // same setup.
            activate_Click(sender, e);
        }

        void supportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Process.Start opens the URL held in pd. The support, help, purchase and about items
            // differ only in which pd field they pass.
            System.Diagnostics.Process.Start(pd.pd_support_url);
        }

        void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_helpurl);
        }

        void purchaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_buyurl);
        }

        void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_about_url);
        }

        private void exportButton_Click(object sender, EventArgs e)
        {
            // Null arguments are passed because EmailExport_Click never reads them.
            EmailExport_Click(null, null);
        }

        private void Office365migrationToolStripMenuItem_Click(object sender, EventArgs e) {
            // Only "ost" and "ust" sources open the Office 365 wizard; any other value of
            // extension leaves this click doing nothing.
            if(extension == "ost" || extension == "ust") {
                // We are going to open the export wizard for exporting "Everything"
                OSTExportToOffice365 wizard = new OSTExportToOffice365();
                // A null lc skips the plan check, so the wizard gets SoftwareAs rather
                // than SecAuth.freeval.
                if(lc != null) {
                    // Under SecAuth.AdvancedToolPlan the user first sees SecAuth.errmsg3, titled
                    // with pd.pd_title, before the wizard is configured.
                    if(lc.Plan == SecAuth.AdvancedToolPlan) {
                        MessageBox.Show(SecAuth.errmsg3,pd.pd_title);
                        wizard.SoftwareAs = SecAuth.freeval;
                    } else {
                        wizard.SoftwareAs = SoftwareAs;
                    }
                } else {
                    wizard.SoftwareAs = SoftwareAs;
                }
           
                wizard.StartPosition = FormStartPosition.CenterParent;
                wizard.tempPath = tempPath;
                wizard.treeView = treeView;
                wizard.pd = pd;
               
                // "ost" takes the path from ostPath and every other accepted value takes it
                // from ustPath, so the two fields must match the type of the loaded file.
                if(extension == "ost") {
                    wizard.SourceOSTPath = ostPath;
                    wizard.DestinationStoreName = Path.GetFileNameWithoutExtension(ostPath);
                    wizard.SoftwareAs = SoftwareAs;
                } else {
                    wizard.SourceOSTPath = ustPath;
                    wizard.DestinationStoreName = Path.GetFileNameWithoutExtension(ustPath);
                    wizard.SoftwareAs = SoftwareAs;
                }
                wizard.SERVER = SecAuth.ServerX11; // This is the new global server to export to
                // FolderList and the close handler must be set before ShowDialog, which blocks
                // until the wizard closes and then runs Office365Migration_FormClosed.
                wizard.FolderList = FolderList;
                wizard.FormClosed += new FormClosedEventHandler(Office365Migration_FormClosed);
                wizard.ShowDialog();
            }
        }

        /// <summary>
        /// Follows the same steps as Office365migrationToolStripMenuItem_Click with three
        /// differences: the plan message text is written inline, the server is SecAuth.ServerX12,
        /// and Geneva_FormClosed handles closing.
        /// </summary>
        private void GenevaToolStripMenuItem_Click(object sender, EventArgs e) {
            if(extension == "ost" || extension == "ust") {
                // We are going to open the export wizard for exporting "Everything"
                OSTExportToOffice365 wizard = new OSTExportToOffice365();
                if(lc != null) {
                    if(lc.Plan == SecAuth.AdvancedToolPlan) {
                        // The message appears before any wizard property besides SoftwareAs is
                        // set, so the user sees it before the wizard window opens.
                        MessageBox.Show("Free Version Will Create 50 Emails per Folder Only. Buy the Paid Version to Backup Complete Mailbox",pd.pd_title);
                        wizard.SoftwareAs = SecAuth.freeval;
                    } else {
                        wizard.SoftwareAs = SoftwareAs;
                    }
                } else {
                    wizard.SoftwareAs = SoftwareAs;
                }

                wizard.StartPosition = FormStartPosition.CenterParent;
                wizard.tempPath = tempPath;
                wizard.treeView = treeView;
                wizard.pd = pd;

                // As in the Office 365 handler, any accepted value other than "ost" takes its path
                // from ustPath.
                if(extension == "ost") {
                    wizard.SourceOSTPath = ostPath;
                    wizard.DestinationStoreName = Path.GetFileNameWithoutExtension(ostPath);
                    wizard.SoftwareAs = SoftwareAs;
                } else {
                    wizard.SourceOSTPath = ustPath;
                    wizard.DestinationStoreName = Path.GetFileNameWithoutExtension(ustPath);
                    wizard.SoftwareAs = SoftwareAs;
                }
                wizard.SERVER = SecAuth.ServerX12; // This is the new global server to export to
                wizard.FolderList = FolderList;
                wizard.FormClosed += new FormClosedEventHandler(Geneva_FormClosed);
                wizard.ShowDialog();
            }
        }

        private void restoreButton_Click(object sender, EventArgs e) {
            // Passing null arguments to ToggleMaximized is taken to be accepted, as the restore button
            // gives no event data.
            ToggleMaximized(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not during finalization,
            // and only when it was created.
            if(disposing && components != null) {
                components.Dispose();
            }
            // base.Dispose runs in every case, so the Form releases its own handles whether or not
            // components was disposed.
            base.Dispose(disposing);
        }
    }
}
