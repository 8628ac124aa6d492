using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json;

namespace ASP {
    public class scanning_customoidscanning_customoidscanningactions_aspx : global::configuration_CustomOidScanning_CustomOidScanningActions {

        public scanning_customoidscanning_customoidscanningactions_aspx() {
            AppRelativeVirtualPath = "~/Scanning/CustomOidScanning/CustomOidScanningActions.aspx";
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree() {
            EnableEventValidation = false;
            EnableViewState = false;
            InitializeCulture();
            IParserAccessor parser = this;
            parser.AddParsedSubObject(BuildEditTargetForm());
            parser.AddParsedSubObject(BuildImportExportForm());
            parser.AddParsedSubObject(BuildSelectTargetForm());
            parser.AddParsedSubObject(BuildZipFilesForm());
            SetRenderMethodDelegate(RenderPage);
        }

        private static HtmlForm CreateForm() {
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                return (HtmlForm)HttpRuntime.WebObjectActivator.GetService(typeof(HtmlForm));
            }
            return new HtmlForm();
        }

        private HtmlForm BuildEditTargetForm() {
            HtmlForm form = CreateForm();
            frmEditCustomOidScanningTarget = form;
            form.ID = "frmEditCustomOidScanningTarget";
            form.Method = "post";
            form.Name = "frmEditCustomOidScanningTarget";
            form.Attributes["class"] = "frmConfigPopup";
            form.Enctype = "multipart/form-data";
            form.Attributes["style"] = "width: 620px;";
            form.SetRenderMethodDelegate(RenderEditTargetForm);
            return form;
        }

        private HtmlForm BuildImportExportForm() {
            HtmlForm form = CreateForm();
            FormImportExportOIDs = form;
            form.ID = "FormImportExportOIDs";
            form.Method = "post";
            form.Name = "frmImportExportOidScanningTargets";
            form.Attributes["class"] = "exportfile";
            form.Enctype = "multipart/form-data";
            form.Attributes["style"] = "width: 800px; margin-bottom: 20px;";
            form.SetRenderMethodDelegate(RenderImportExportForm);
            return form;
        }

        private HtmlForm BuildSelectTargetForm() {
            HtmlForm form = CreateForm();
            selectoidtargetFrm = form;
            form.ID = "selectoidtargetFrm";
            form.Attributes["style"] = "width: 600px;";
            form.SetRenderMethodDelegate(RenderSelectTargetForm);
            return form;
        }

        private HtmlForm BuildZipFilesForm() {
            HtmlForm form = CreateForm();
            getZipFilesFrm = form;
            form.ID = "getZipFilesFrm";
            form.SetRenderMethodDelegate(RenderZipFilesForm);
            return form;
        }

        private void RenderEditTargetForm(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n        <table cellspacing=\"5\">\r\n            <tr>\r\n                <td style=\"width:162px;\">Type: </td>\r\n                <td>\r\n                    <select name=\"oidtargettype\" id=\"oidtargettype\">\r\n                        ");
            foreach (LS.Models.Oid.OIDTargetType type in ViewModel.Types) {
                writer.Write("\r\n                            <option value=\"");
                writer.Write(HttpUtility.HtmlEncode(type.TargetTypeID));
                writer.Write("\" ");
                if (ViewModel.Target != null && ViewModel.Target.TargetTypeID == type.TargetTypeID) {
                    writer.Write("selected=\"selected\"");
                }
                writer.Write(" style=\"background-image: url(");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/");
                writer.Write(type.Icon);
                writer.Write("); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
                writer.Write(HttpUtility.HtmlEncode(type.Name));
                writer.Write("</option>\r\n                        ");
            }
            writer.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td><label for=\"oidtarget\">Target:</label></td>\r\n                <td id=\"typeselectiontd\">\r\n\r\n                </td>\r\n            </tr>\r\n            <tr ");
            if (ViewModel.Target == null || ViewModel.Target.TargetTypeID == 1) {
                writer.Write("style=\"display: none;\"");
            }
            writer.Write(">\r\n                <td><label for=\"oidmanufacturer\">Manufacturer:</label></td>\r\n                <td>\r\n                    <input type=\"text\" id=\"oidmanufacturer\" name=\"oidmanufacturer\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.Target == null ? "" : ViewModel.Target.Manufacturer));
            writer.Write("\" class=\"nospecialsigns\" maxlength=\"150\"/>\r\n                </td>\r\n            </tr>\r\n            <tr ");
            if (ViewModel.Target == null || ViewModel.Target.TargetTypeID == 1) {
                writer.Write("style=\"display: none;\"");
            }
            writer.Write(">\r\n                <td><label for=\"oidmodel\">Model:</label></td>\r\n                <td>\r\n                    <input type=\"text\" id=\"oidmodel\" name=\"oidmodel\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.Target == null ? "" : ViewModel.Target.Model));
            writer.Write("\" class=\"nospecialsigns\" maxlength=\"150\"/>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td><label for=\"oidenabled\">Enabled:</label></td>\r\n                <td>\r\n                    <input type=\"checkbox\" id=\"oidenabled\" name=\"oidenabled\" style=\"margin-top:0px; margin-bottom:13px;\" ");
            if (ViewModel.Target == null || ViewModel.Target.Enabled) {
                writer.Write("checked=\"checked\"");
            }
            writer.Write("/>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td><label for=\"oiddeleteonrescan\">Delete on rescan:</label></td>\r\n                <td>\r\n                    <input type=\"checkbox\" id=\"oiddeleteonrescan\" name=\"oiddeleteonrescan\" style=\"margin-top:0px; margin-bottom:13px;\" ");
            if (ViewModel.Target != null && ViewModel.Target.DeleteOnRescan) {
                writer.Write("checked=\"checked\"");
            }
            writer.Write("/>\r\n                    <img align=\"absbottom\" class=\"infoImageBalloon\" style=\"cursor: help;margin-top: -2px;\" src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/unknown16.png\" width=\"16\" height=\"16\"\r\n                         rel=\"1When this cleanup option is enabled and an asset is successfully rescanned, OID data previously retrieved by this target is deleted prior to retrieving new data.\"/>\r\n\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td><label for=\"oiddescription\">Description:</label></td>\r\n                <td>\r\n                    <textarea id=\"oiddescription\" name=\"oiddescription\" rows=\"3\" class=\"nospecialsigns\">");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.Target == null ? "" : ViewModel.Target.Description));
            writer.Write("</textarea>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td><label>Mapped SNMP data:</label></td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"tblOidMappings\">\r\n            <thead>\r\n                <tr>\r\n                    <th>Label</th>\r\n                    <th>OID</th>\r\n                    <th></th>\r\n                </tr>\r\n            </thead>\r\n            <tbody>\r\n                ");
            int rowCount = 0;
            bool hasNoKeys = ViewModel.Target == null || ViewModel.Target.OidKeys.Count == 0;
            if (hasNoKeys && ViewModel.OidObjects.Count == 0) {
                writer.Write("\r\n                    <tr>\r\n                        <td><input type=\"text\" id=\"snmpoidlabel1\" name=\"snmpoidlabel1\" class=\"snmpoidlabel nospecialsigns\" value=\"\" maxlength=\"150\"/></td>\r\n                        <td><input type=\"text\" id=\"snmpoidmapping1\" name=\"snmpoidmapping1\" class=\"snmpoid nospecialsigns\" value=\"\"/></td>\r\n                        <td><img alt=\"\" src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/delete16.png\" class=\"deleteOidMapping\" style=\"margin-top: 7px; margin-left: 5px;\"/></td>\r\n                    </tr>\r\n            ");
                rowCount++;
            }
            if (ViewModel.Target != null) {
                for (int index = 0; index < ViewModel.Target.OidKeys.Count; index++) {
                    writer.Write("\r\n                        <tr>\r\n                            <td><input type=\"text\" id=\"snmpoidlabel");
                    writer.Write(HttpUtility.HtmlEncode(index + 1));
                    writer.Write("\" name=\"snmpoidlabel");
                    writer.Write(HttpUtility.HtmlEncode(index + 1));
                    writer.Write("\" class=\"snmpoidlabel nospecialsigns\" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(ViewModel.Target.OidKeys[index].Label));
                    writer.Write("\" maxlength=\"150\"/></td>\r\n                            <td><input type=\"text\" id=\"snmpoidmapping");
                    writer.Write(HttpUtility.HtmlEncode(index + 1));
                    writer.Write("\" name=\"snmpoidmapping");
                    writer.Write(HttpUtility.HtmlEncode(index + 1));
                    writer.Write("\" class=\"snmpoid nospecialsigns\" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(ViewModel.Target.OidKeys[index].Key));
                    writer.Write("\"/></td>\r\n                            <td><img alt=\"\" src=\"");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/delete16.png\" class=\"deleteOidMapping\" style=\"margin-top: 7px; margin-left: 5px;\"/></td>\r\n                        </tr>\r\n                    ");
                    rowCount++;
                }
            }
            if (ViewModel.OidObjects.Count > 0) {
                foreach (LS.Models.Oid.OidObject oidObject in ViewModel.OidObjects) {
                    writer.Write("\r\n                        <tr>\r\n                            <td><input type=\"text\" id=\"snmpoidlabel");
                    writer.Write(HttpUtility.HtmlEncode(rowCount + 1));
                    writer.Write("\" name=\"snmpoidlabel");
                    writer.Write(HttpUtility.HtmlEncode(rowCount + 1));
                    writer.Write("\" class=\"snmpoidlabel nospecialsigns\" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(oidObject.Names != null && oidObject.Names.Count > 0 ? oidObject.Names[0] : oidObject.Oid));
                    writer.Write("\" maxlength=\"150\"/></td>\r\n                            <td><input type=\"text\" id=\"snmpoidmapping");
                    writer.Write(HttpUtility.HtmlEncode(rowCount + 1));
                    writer.Write("\" name=\"snmpoidmapping");
                    writer.Write(HttpUtility.HtmlEncode(rowCount + 1));
                    writer.Write("\" class=\"snmpoid nospecialsigns\" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(oidObject.Oid));
                    writer.Write("\"/></td>\r\n                            <td><img alt=\"\" src=\"");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/delete16.png\" class=\"deleteOidMapping\" style=\"margin-top: 7px; margin-left: 5px;\"/></td>\r\n                        </tr>\r\n                    ");
                    rowCount++;
                }
            }
            writer.Write("\r\n                <tr id=\"addsnmpoidtargetrow\">\r\n                    <td></td>\r\n                    <td colspan=\"2\" style=\"text-align: right;\">\r\n                        <a href=\"#\" id=\"addOidMapping\" class=\"btn\" title=\"Add OID Mapping\" style=\"margin-right: -6px;\">\r\n                            <img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/plus.png\" alt=\"\" width=\"10\" height=\"10\">\r\n                        </a>\r\n                    </td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        <input type=\"hidden\" id=\"snmpoidmappingsteller\" name=\"snmpoidmappingsteller\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(rowCount));
            writer.Write("\"/>\r\n        <input type=\"hidden\" id=\"previoustarget\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.Target == null ? "" : ViewModel.Target.Target));
            writer.Write("\"/>\r\n        <input type=\"hidden\" id=\"previousType\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.Target == null ? "" : ViewModel.Target.TargetTypeID.ToString()));
            writer.Write("\"/>\r\n        <input type=\"hidden\" id=\"selectedsnmpoidasset\" name=\"selectedsnmpoidasset\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.Target == null || ViewModel.Target.TargetTypeID != 1 ? "" : ViewModel.Target.Target));
            writer.Write("\"/>\r\n    ");
        }

        private void RenderImportExportForm(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n        ");
            bool isImport = Request["action"] == "ImportOIDs";
            string selectedTargets = Request["targets"];
            bool importSucceeded = ViewModel.ImportExportTargets != null && string.IsNullOrEmpty(ViewModel.ImportOidError);
            if (!isImport && string.IsNullOrEmpty(selectedTargets)) {
                writer.Write("\r\n                <div>Please select the targets to export first...</div>\r\n               ");
                return;
            }
            List<LS.Models.Oid.OIDTarget> exportTargets = new List<LS.Models.Oid.OIDTarget>();
            if (!isImport) {
                exportTargets = new LS.Controllers.OIDTargetController().RetrieveAllOidTargetsWithOidKeys(selectedTargets);
            }
            if (!isImport && exportTargets.Count == 0) {
                writer.Write("\r\n                <div>Please select the targets to export first...</div>\r\n                ");
                return;
            }
            if (isImport && !importSucceeded) {
                writer.Write("\r\n                <div>\r\n                    <span class=\"error\">\r\n                        The file could not be imported.<br/>\r\n                        Could not process the file. The file format might be wrong or it could have incorrect entries. <br/>\r\n                        Only file extension .ls.oid is allowed.\r\n                    </span>\r\n                </div>\r\n               ");
                return;
            }
            if (isImport) {
                RenderImportTargets(writer);
            } else {
                RenderExportTargets(writer, exportTargets);
            }
            writer.Write("\r\n        <br/>\r\n        <input type=\"hidden\" id=\"selectedTargetsHidden\" name=\"selectedTargets\" value=\"\" />\r\n       ");
        }

        private void RenderImportTargets(HtmlTextWriter writer) {
            int nextTargetId = 1;
            writer.Write(LS.General.GetCsrfHtml());
            writer.Write("\r\n        <table Class=\"configtable\"  width=\"100%\" id=\"oidTargetsTable\">\r\n            <th>\r\n                <input type=\"checkbox\" class=\"oidAllTargetCheckbox\" checked=\"checked\" style=\"margin-left: 5px\" />\r\n            </th>\r\n            <th>Description</th>\r\n            <th width=\"20%\">Target Type</th>\r\n            <th width=\"30%\">Target</th>\r\n            <th>Manufacturer</th>\r\n            <th>Model</th>\r\n            <th></th>\r\n        ");
            foreach (LS.Models.Oid.OIDTarget target in ViewModel.ImportExportTargets) {
                target.TargetID = nextTargetId++;
                int keyIndex = 1;
                writer.Write("\r\n                    <tr class=\"importtarget\" data-targetid=\"");
                writer.Write(target.TargetID);
                writer.Write("\">\r\n                        <td><input type=\"checkbox\" name=\"cb");
                writer.Write(target.TargetID);
                writer.Write("\" class=\"oidTargetCheckbox\" data-targetid=\"");
                writer.Write(target.TargetID);
                writer.Write("\" Checked=\"checked\" style=\"margin-left: 5px\"/></td>\r\n                        <td><input name=\"description");
                writer.Write(target.TargetID);
                writer.Write("\" Maxlength=\"250\" class=\"tableinput nospecialsigns\" type=\"text\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(target.Description));
                writer.Write("\"/></td>\r\n                        <td>\r\n                        <select name=\"targettype");
                writer.Write(target.TargetID);
                writer.Write("\" id=\"targettype");
                writer.Write(target.TargetID);
                writer.Write("\" class=\"oidtargettype\">\r\n                            ");
                foreach (LS.Models.Oid.OIDTargetType type in ViewModel.Types) {
                    writer.Write("\r\n                                <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(type.TargetTypeID));
                    writer.Write("\" ");
                    if (target.TargetTypeName != null && target.TargetTypeName == type.Name) {
                        writer.Write("selected=\"selected\"");
                    }
                    writer.Write(" style=\"background-image: url(");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/");
                    writer.Write(type.Icon);
                    writer.Write("); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
                    writer.Write(HttpUtility.HtmlEncode(type.Name));
                    writer.Write("</option>\r\n                            ");
                }
                writer.Write("\r\n                        </select>\r\n                            <input type=\"hidden\" class=\"selectedsnmpoidasset\" name=\"selectedsnmpoidasset");
                writer.Write(target.TargetID);
                writer.Write("\" value=\"\" />\r\n                        </td>\r\n                        <td name=\"target");
                writer.Write(target.TargetID);
                writer.Write("\" class=\"typeselectiontd\" data-prevtype=\"");
                writer.Write(HttpUtility.HtmlEncode(target.TargetTypeID));
                writer.Write("\" data-previd=\"");
                writer.Write(HttpUtility.HtmlEncode(target.Target));
                writer.Write("\">\r\n                        </td>\r\n                        <td> <input name=\"manufacturer");
                writer.Write(target.TargetID);
                writer.Write("\" ");
                if (target.TargetTypeID == 1) {
                    writer.Write("style=\"display: none;\"");
                }
                writer.Write(" Maxlength=\"150\" class=\"tableinput oidmanufacturer nospecialsigns\" type=\"text\"  value=\"");
                writer.Write(HttpUtility.HtmlEncode(target.Manufacturer));
                writer.Write("\"/></td>\r\n                        <td><input name=\"model");
                writer.Write(target.TargetID);
                writer.Write("\" ");
                if (target.TargetTypeID == 1) {
                    writer.Write("style=\"display: none;\"");
                }
                writer.Write(" Maxlength=\"150\" class=\"tableinput oidmodel nospecialsigns\" type=\"text\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(target.Model));
                writer.Write("\"/></td>\r\n                        <td>\r\n                            <input type=\"hidden\" name=\"oidkeycount");
                writer.Write(target.TargetID);
                writer.Write("\" value=\"");
                writer.Write(target.OidKeys.Count);
                writer.Write("\" />\r\n                            <a href=\"\" class=\"deletetarget\" data-targetid=\"");
                writer.Write(target.TargetID);
                writer.Write("\"><img alt=\"\" src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/delete16.png\" class=\"deleteOidTarget\"/></a>\r\n                        </td>\r\n                    </tr>\r\n                    ");
                foreach (LS.Models.Oid.OIDKey key in target.OidKeys) {
                    string keyId = target.TargetID.ToString() + "|" + keyIndex.ToString();
                    writer.Write("\r\n                        <tr data-targetid=\"");
                    writer.Write(target.TargetID);
                    writer.Write("\">\r\n                            <td>\r\n                            </td>\r\n                            <td colspan=\"2\">\r\n                                <table>\r\n                                    <tr>\r\n                                        <td>\r\n                                            <input name=\"cb");
                    writer.Write(keyId);
                    writer.Write("\" type=\"checkbox\" class=\"oidCheckbox\" id=\"");
                    writer.Write(keyId);
                    writer.Write("\" Checked=\"checked\"/>\r\n                                        </td>\r\n                                        <td>\r\n                                            <label for=\"");
                    writer.Write(keyId);
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(key.Label));
                    writer.Write("</label>\r\n                                            <input type=\"hidden\" name=\"oidkeylabel");
                    writer.Write(keyId);
                    writer.Write("\" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(key.Label));
                    writer.Write("\" />\r\n                                        </td>\r\n                                    </tr>\r\n                                </table>\r\n\r\n                            </td>\r\n                            <td colspan=\"3\">");
                    writer.Write(HttpUtility.HtmlEncode(key.Key));
                    writer.Write("\r\n                                <input type=\"hidden\" name=\"oidkey");
                    writer.Write(keyId);
                    writer.Write("\" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(key.Key));
                    writer.Write("\" />\r\n                           </td>\r\n                        </tr>\r\n\r\n                  ");
                    keyIndex++;
                }
            }
            writer.Write("\r\n        </table>\r\n            <input type=\"hidden\" name=\"oidtargetcount\" value=\"");
            writer.Write(ViewModel.ImportExportTargets.Count);
            writer.Write("\" />\r\n            <label class=\"targetwarning\" style=\"margin-top: 5px; display:inline-block\"  id=\"labelalert\">Please verify that every selected import has a target...</label>\r\n        ");
            if (!string.IsNullOrEmpty(ViewModel.ImportOidError)) {
                writer.Write("\r\n            <br/>\r\n            <label class=\"targetwarning\" style=\"margin-top: 5px; display: inline-block;\"  id=\"importError\">");
                writer.Write(HttpUtility.HtmlEncode(ViewModel.ImportOidError));
                writer.Write("</label>\r\n        ");
            }
        }

        private void RenderExportTargets(HtmlTextWriter writer, List<LS.Models.Oid.OIDTarget> exportTargets) {
            writer.Write("\r\n        <table Class=\"configtable\"  width=\"100%\" id=\"oidTargetsTable\">\r\n            <th>\r\n                <input type=\"checkbox\" class=\"oidAllTargetCheckbox\" checked=\"checked\" style=\"margin-left: 5px\" />\r\n            </th>\r\n            <th>Description</th>\r\n            <th>Target Type</th>\r\n            <th>Manufacturer</th>\r\n            <th>Model</th>\r\n            <th></th>\r\n       ");
            foreach (LS.Models.Oid.OIDTarget target in exportTargets) {
                writer.Write("\r\n                    <tr class=\"exporttarget\" data-targetid=\"");
                writer.Write(target.TargetID);
                writer.Write("\">\r\n                        <td><input type=\"checkbox\" class=\"oidTargetCheckbox\" data-targetid=\"");
                writer.Write(target.TargetID);
                writer.Write("\" Checked=\"checked\" style=\"margin-left: 5px\"/></td>\r\n                        <td>");
                writer.Write(HttpUtility.HtmlEncode(target.Description));
                writer.Write("</td>\r\n                        <td>");
                writer.Write(HttpUtility.HtmlEncode(target.TargetTypeName));
                writer.Write("</td>\r\n                        <td>");
                writer.Write(HttpUtility.HtmlEncode(target.Manufacturer));
                writer.Write("</td>\r\n                        <td>");
                writer.Write(HttpUtility.HtmlEncode(target.Model));
                writer.Write("</td>\r\n                        <td><a href=\"\" id=\"");
                writer.Write(target.TargetID);
                writer.Write("\" class=\"deletetarget\" data-targetid=\"");
                writer.Write(target.TargetID);
                writer.Write("\"><img alt=\"\" src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/delete16.png\" class=\"deleteOidTarget\"/></a></td>\r\n                    </tr>\r\n                <tr>\r\n                     ");
                foreach (LS.Models.Oid.OIDKey key in target.OidKeys) {
                    string keyId = target.TargetID.ToString() + "|" + key.OIDKeyID.ToString();
                    writer.Write("\r\n                        <tr data-targetid=\"");
                    writer.Write(target.TargetID);
                    writer.Write("\">\r\n                            <td></td>\r\n                            <td colspan=\"2\">\r\n                                <table>\r\n                                    <tr>\r\n                                        <td>\r\n                                            <input type=\"checkbox\" class=\"oidCheckbox\" id=\"");
                    writer.Write(keyId);
                    writer.Write("\" Checked=\"checked\"/>\r\n                                        </td>\r\n                                        <td>\r\n                                            <label for=\"");
                    writer.Write(keyId);
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(key.Label));
                    writer.Write("</label>\r\n                                        </td>\r\n                                    </tr>\r\n                                </table>\r\n\r\n                            </td>\r\n                            <td colspan=\"3\">");
                    writer.Write(HttpUtility.HtmlEncode(key.Key));
                    writer.Write("</td>\r\n                        </tr>\r\n                  ");
                }
                writer.Write("\r\n                </tr>\r\n     ");
            }
            writer.Write("\r\n        </table>\r\n        ");
        }

        private void RenderSelectTargetForm(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n        ");
            LS.Controllers.OIDTargetController controller = new LS.Controllers.OIDTargetController();
            List<LS.Models.Oid.OIDTargetType> types = controller.GetOidTargetTypes();
            List<LS.Models.Oid.OIDTarget> targets = controller.GetOidTargets((LS.Models.ViewModels.Oid.OidTargetsViewFilter)null);
            writer.Write("\r\n        <table class=\"configtable\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 580px; float: left;\">\r\n            <thead>\r\n                <tr>\r\n                    <th style=\"width: 20px;\">&nbsp;</th>\r\n                    <th style=\"width: 20px;\">&nbsp;</th>\r\n                    <th style=\"width: 100px;\">Target Type</th>\r\n                    <th style=\"width: 100px;\">Target</th>\r\n                    <th style=\"width: 100px;\">Manufacturer</th>\r\n                    <th style=\"width: 100px;\">Model</th>\r\n                </tr>\r\n            </thead>\r\n            <tbody>\r\n                ");
            foreach (LS.Models.Oid.OIDTarget target in targets) {
                writer.Write("\r\n                    <tr data-id=\"");
                writer.Write(HttpUtility.HtmlEncode(target.TargetID));
                writer.Write("\">\r\n                        ");
                LS.Models.Oid.OIDTargetType targetType = types.First(x => x.TargetTypeID == target.TargetTypeID);
                string typeName = targetType == null ? "" : targetType.Name;
                writer.Write("\r\n                        <td style=\"width: 20px;\">\r\n                            <input type=\"radio\" class=\"oidtargetselect\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(target.TargetID));
                writer.Write("\"/>\r\n                        </td>\r\n                        <td style=\"width: 20px;\">\r\n                            <img alt=\"\" src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/");
                writer.Write(HttpUtility.HtmlEncode(target.Icon));
                writer.Write("\" width=\"16\" height=\"16\"/>\r\n                        </td>\r\n                        <td style=\"width: 100px; overflow: hidden; word-wrap: break-word;\" title=\"");
                writer.Write(HttpUtility.HtmlEncode(typeName));
                writer.Write("\">\r\n                            ");
                writer.Write(HttpUtility.HtmlEncode(typeName));
                writer.Write("\r\n                        </td>\r\n                        <td title=\"");
                writer.Write(HttpUtility.HtmlEncode(target.Target));
                writer.Write("\">\r\n                            <div>");
                writer.Write(HttpUtility.HtmlEncode(target.Target));
                writer.Write("</div>\r\n                        </td>\r\n                        <td style=\"width: 100px; overflow: hidden; word-wrap: break-word;\" title=\"");
                writer.Write(HttpUtility.HtmlEncode(target.Manufacturer));
                writer.Write("\">\r\n                            <div>");
                writer.Write(HttpUtility.HtmlEncode(target.Manufacturer));
                writer.Write("</div>\r\n                        </td>\r\n                        <td style=\"width: 100px; overflow: hidden; word-wrap: break-word;\" title=\"");
                writer.Write(HttpUtility.HtmlEncode(target.Model));
                writer.Write("\">\r\n                            <div>");
                writer.Write(HttpUtility.HtmlEncode(target.Model));
                writer.Write("</div>\r\n                        </td>\r\n                    </tr>\r\n                ");
            }
            writer.Write("\r\n            </tbody>\r\n        </table>\r\n        <input type=\"hidden\" id=\"selectedOidTarget\" name=\"selectedOidTarget\"/>\r\n    ");
        }

        private void RenderZipFilesForm(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n\r\n        ");
            string[] files = string.IsNullOrEmpty(Request["files"])
                ? new string[0]
                : Request["files"].Split(new string[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
            bool single = files.Length == 1;
            writer.Write("\r\n        <div>\r\n            Importing ");
            writer.Write(HttpUtility.HtmlEncode(single ? "a mib file that contains multiple definitions" : "mib files that contain multiple definitions"));
            writer.Write(", results in too many OIDs.\r\n        </div>\r\n        <div>\r\n            A zip file was created which contains a single definition mib file for each definition.\r\n        </div>\r\n        <div>\r\n            You can download ");
            writer.Write(HttpUtility.HtmlEncode(single ? "it" : "them"));
            writer.Write(" by clicking ");
            writer.Write(single ? "this link:" : " these links: ");
            writer.Write("\r\n            <ul>\r\n                ");
            foreach (string file in files) {
                writer.Write("\r\n                    <li><a href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("customdata/");
                writer.Write(HttpUtility.HtmlEncode(file));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(file));
                writer.Write("</a></li>\r\n                ");
            }
            writer.Write("\r\n            </ul>\r\n        </div>\r\n        <div>\r\n            You can extract ");
            writer.Write(HttpUtility.HtmlEncode(single ? "it" : "them"));
            writer.Write(" and only import the single definition mib files you need instead.\r\n        </div>\r\n    ");
        }

        private void RenderPage(HtmlTextWriter writer, Control container) {
            string action = Request["action"];
            if (!IsPostBack && (action == "AddTarget" || action == "EditTarget")) {
                RenderEditTarget(writer, container);
                return;
            }
            if (action == "getassetgroups") {
                RenderAssetGroups(writer);
                return;
            }
            if (action == "getassettypes") {
                RenderAssetTypes(writer);
                return;
            }
            if (action == "getipranges") {
                RenderIpRanges(writer);
                return;
            }
            if (action == "getreports") {
                RenderReports(writer);
                return;
            }
            if (action == "getasset") {
                RenderAsset(writer);
                return;
            }
            if (action == "showmappings") {
                RenderMappings(writer);
                return;
            }
            if (!IsPostBack && (action == "ExportOIDs" || action == "ImportOIDs")) {
                RenderImportExport(writer, container);
                return;
            }
            if (!IsPostBack && (action == "LoadImportOIDs" || action == "LoadImportMib")) {
                RenderLoadImport(writer);
                return;
            }
            if (!IsPostBack && action == "AddExistingOIDs") {
                writer.Write("\r\n    <div id=\"oidKeysWrapper\">\r\n        ");
                Server.Execute(LS.General.PathPrefix() + "Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=OidKeys");
                writer.Write("\r\n    </div>\r\n");
                return;
            }
            if (!IsPostBack && (action == "ImportMib" || action == "OidExplorer")) {
                RenderMibBrowser(writer, action == "ImportMib");
                return;
            }
            if (!IsPostBack && action == "selectoidtarget") {
                RenderSelectTarget(writer, container);
                return;
            }
            if (!IsPostBack && action == "oidinfo") {
                RenderOidInfo(writer);
                return;
            }
            if (!IsPostBack && action == "loadmibsearch") {
                RenderMibSearch(writer);
            } else if (action == "getzipfiles") {
                writer.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            $('#dialogOK').remove();\r\n            $('#dialogCancel span').text('Ok');\r\n        });\r\n    </script>\r\n    ");
                container.Controls[3].RenderControl(writer);
                writer.Write("\r\n");
            }
        }

        private void RenderEditTarget(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n    <style type=\"text/css\">\r\n        #frmEditCustomOidScanningTarget {\r\n            width: 500px;\r\n        }\r\n        #frmEditCustomOidScanningTarget td {\r\n            vertical-align: top;\r\n        }\r\n        #frmEditCustomOidScanningTarget * {\r\n            text-align: left;\r\n        }\r\n        #frmEditCustomOidScanningTarget input[type=\"text\"], #frmEditCustomOidScanningTarget select, #frmEditCustomOidScanningTarget textarea {\r\n            width: 270px;\r\n        }\r\n        #tblOidMappings {\r\n            margin-left: 15px;\r\n            margin-top: 10px;\r\n            border-collapse: collapse;\r\n        }\r\n        #tblOidMappings tr td input {\r\n            margin-top: 7px;\r\n            margin-right: 7px;\r\n        }\r\n        #tblOidMappings thead tr th {\r\n            border-bottom: solid 1px #cccccc;\r\n            font-weight: normal;\r\n        }\r\n        #frmEditCustomOidScanningTarget #tblOidMappings .snmpoidlabel {\r\n            width: 200px;\r\n        }\r\n        #frmEditCustomOidScanningTarget #tblOidMappings .snmpoid {\r\n            width: 350px;\r\n        }\r\n        #addOidMapping {\r\n            margin-top: 10px;\r\n            margin-bottom: 10px;\r\n        }\r\n        .deleteOidMapping {\r\n            cursor: pointer;\r\n        }\r\n        .popupoverlay {\r\n            z-index: 1000;\r\n        }\r\n        #frmEditCustomOidScanningTarget .dropdown-menu li {\r\n            max-width: 310px;\r\n            overflow: hidden;\r\n            text-overflow: ellipsis;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            $('#frmEditCustomOidScanningTarget #oidtargettype').LSSlimSelect(false);\r\n            getTargetTypeData(true);\r\n            setManufacturerSuggestions();\r\n            setModelSuggestions();\r\n        });\r\n\r\n        $(document).off('click', '#addOidMapping');\r\n        $(document).on('click', '#addOidMapping', function (e) {\r\n            e.preventDefault();\r\n            var snmpoidteller = parseInt($('#snmpoidmappingsteller').val());\r\n            snmpoidteller += 1;\r\n            $('#addsnmpoidtargetrow').before('<tr>' +\r\n                '<td><input type=\"text\" id=\"snmpoidlabel' + snmpoidteller + '\" name=\"snmpoidlabel' + snmpoidteller + '\" class=\"snmpoidlabel nospecialsigns\" maxlength=\"150\"/></td>' +\r\n                '<td><input type=\"text\" id=\"snmpoidmapping' + snmpoidteller + '\" name=\"snmpoidmapping' + snmpoidteller + '\" class=\"snmpoid nospecialsigns\"/></td>' +\r\n                '<td><img alt=\"\" src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/delete16.png\" class=\"deleteOidMapping\" style=\"margin-top: 7px; margin-left: 5px;\"/></td>' +\r\n                '</tr>');\r\n            $('#snmpoidmappingsteller').val(snmpoidteller);\r\n            $('#DialogLoader').scrollTop(parseInt($('#DialogLoader').height()));\r\n        });\r\n\r\n        $(document).off('click', '.deleteOidMapping');\r\n        $(document).on('click', '.deleteOidMapping', function (e) {\r\n            $(this).closest('tr').remove();\r\n        });\r\n\r\n        $(document).off('change', '#oidtargettype');\r\n        $(document).on('change', '#oidtargettype', function (e) {\r\n            getTargetTypeData();\r\n        });\r\n\r\n        function getTargetTypeData(initial) {\r\n            ShowLoading();\r\n            $('.ui-widget-overlay').addClass('popupoverlay');\r\n            var type = $('#oidtargettype').val();\r\n            var prevTargetId = $('#previoustarget').val();\r\n            var prevType = $('#previousType').val();\r\n            if (type === '1') {\r\n                $('#oidmanufacturer').closest('tr').hide();\r\n                $('#oidmodel').closest('tr').hide();\r\n            } else {\r\n                $('#oidmanufacturer').closest('tr').show();\r\n                $('#oidmodel').closest('tr').show();\r\n            }\r\n            /* Don't set a previoustarget, if the types don't match (Selectbox issue)*/\r\n            if (prevType !== type) {\r\n                prevTargetId = '';\r\n            }\r\n            switch (type) {\r\n            case '1':\r\n                $('#typeselectiontd').load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getasset&assetid=' + prevTargetId,\r\n                    function () {\r\n                        getTargetTypeCallback();\r\n                        if (!initial && $('#selectedsnmpoidasset').val() === '') selectSnmpOidAsset();\r\n                    });\r\n                break;\r\n            case '2':\r\n                $('#typeselectiontd').load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassettypes&selectedAssetType=' + prevTargetId, getTargetTypeCallback);\r\n                break;\r\n            case '3':\r\n                $('#typeselectiontd').load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassetgroups&dyn=0&selectedAssetGroup=' + prevTargetId, getTargetTypeCallback);\r\n                break;\r\n            case '4':\r\n                $('#typeselectiontd').load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassetgroups&dyn=1&selectedAssetGroup=' + prevTargetId, getTargetTypeCallback);\r\n                break;\r\n            case '5':\r\n                $('#typeselectiontd').load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getipranges&selectedIpRange=' + prevTargetId, getTargetTypeCallback);\r\n                break;\r\n            case '6':\r\n                $('#typeselectiontd').load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getreports&selectedReport=' + prevTargetId, getTargetTypeCallback);\r\n                break;\r\n            }\r\n        }\r\n\r\n        function getTargetTypeCallback()\r\n        {\r\n            $('.ui-widget-overlay').removeClass('popupoverlay');\r\n            HideLoading();\r\n            if ($('#typeselectiontd #typeselection').length > 0) {\r\n                $('#typeselectiontd #typeselection').LSSlimSelect();\r\n            }\r\n        }\r\n\r\n        function selectSnmpOidAsset() {\r\n            StandardAppendDialog('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("AssetActions.aspx?action=selectasset&typeexclusion=");
            writer.Write(HttpUtility.HtmlEncode(-1));
            writer.Write("', 'Select asset', function(data) {\r\n                var dat = JSON.parse(data);\r\n                if (dat.Error) {\r\n                    CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n                }\r\n                else {\r\n                    $('#selectedsnmpoidasset').val(dat.AddedRows[0][0]);\r\n                    $('#typeselectiontd').load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getasset&name=' + encodeURI(dat.AddedRows[0][1]) + '&icon=' + encodeURI(dat.AddedRows[0][2]), getTargetTypeCallback);\r\n                }\r\n            },'900px');\r\n        }\r\n\r\n        $(document).off('click', '#frmEditCustomOidScanningTarget #selectsnmpoidasset');\r\n        $(document).on('click', '#frmEditCustomOidScanningTarget #selectsnmpoidasset', function (e) {\r\n            e.preventDefault();\r\n            selectSnmpOidAsset();\r\n        });\r\n\r\n        function setManufacturerSuggestions() {\r\n            var list = new Array();\r\n            ");
            foreach (string manufacturer in ViewModel.Manufacturers) {
                writer.Write("\r\n                list.push('");
                writer.Write(HttpUtility.JavaScriptStringEncode(manufacturer));
                writer.Write("');\r\n            ");
            }
            writer.Write("\r\n            $( \"#oidmanufacturer\" ).autocomplete({\r\n                source: list\r\n            });\r\n        }\r\n\r\n        function setModelSuggestions() {\r\n            var list = new Array();\r\n            ");
            foreach (string model in ViewModel.Models) {
                writer.Write("\r\n                list.push('");
                writer.Write(HttpUtility.JavaScriptStringEncode(model));
                writer.Write("');\r\n            ");
            }
            writer.Write("\r\n            $( \"#oidmodel\" ).autocomplete({\r\n                source: list\r\n            });\r\n        }\r\n    </script>\r\n\r\n    ");
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n");
        }

        private void RenderAssetGroups(HtmlTextWriter writer) {
            DataTable groups = LS.DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup, Dynamic FROM tblAssetGroups ORDER BY AssetGroup ASC");
            bool dynamicGroups = Request["dyn"] == "1";
            writer.Write("\r\n    <select id=\"typeselection\" name=\"typeselection");
            writer.Write(HttpUtility.HtmlEncode(Request["targetid"]));
            writer.Write("\">\r\n        ");
            foreach (DataRow row in groups.Rows) {
                if ((bool)row["dynamic"] != dynamicGroups) {
                    continue;
                }
                writer.Write("\r\n            <option value=\"");
                writer.Write(HttpUtility.HtmlEncode(row["AssetGroupID"]));
                writer.Write("\" ");
                if (Request["selectedAssetGroup"] == row["AssetGroupID"].ToString()) {
                    writer.Write("selected=\"selected\"");
                }
                writer.Write(">");
                writer.Write(HttpUtility.HtmlEncode(row["AssetGroup"]));
                writer.Write("</option>\r\n        ");
            }
            writer.Write("\r\n    </select>\r\n    ");
            if (!dynamicGroups && Request["targetid"] == null) {
                writer.Write("\r\n        <br />\r\n        <a href=\"#\" id=\"addNewOIDGroup\" class=\"btn\" style=\"margin-top: 7px;\"><img alt=\"\" src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add new group</a>\r\n    ");
            }
        }

        private void RenderAssetTypes(HtmlTextWriter writer) {
            DataTable assetTypes = LS.DB.ExecuteDataset("SELECT AssetType, AssetTypename, AssetTypeIcon16 AS Icon FROM tsysAssetTypes ORDER BY AssetTypename ASC");
            writer.Write("\r\n    <select id=\"typeselection\" name=\"typeselection");
            writer.Write(HttpUtility.HtmlEncode(Request["targetid"]));
            writer.Write("\">\r\n        ");
            foreach (DataRow row in assetTypes.Rows) {
                if ((int)row["AssetType"] == -1) {
                    continue;
                }
                writer.Write("\r\n            <option value=\"");
                writer.Write(HttpUtility.HtmlEncode(row["AssetType"]));
                writer.Write("\" ");
                if (Request["selectedAssetType"] == row["AssetType"].ToString()) {
                    writer.Write("selected=\"selected\"");
                }
                writer.Write(" style=\"background-image: url(");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/");
                writer.Write(row["Icon"]);
                writer.Write("); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
                writer.Write(HttpUtility.HtmlEncode(row["AssetTypename"]));
                writer.Write("</option>\r\n        ");
            }
            writer.Write("\r\n    </select>\r\n");
        }

        private void RenderIpRanges(HtmlTextWriter writer) {
            DataTable ranges = LS.DB.ExecuteDataset("SELECT IprangeID, Ipstart + '-' + Ipend AS Target FROM tsysIPScanRanges ORDER BY Target ASC");
            List<string> shownRanges = new List<string>();
            writer.Write("\r\n    <select id=\"typeselection");
            writer.Write(HttpUtility.HtmlEncode(Request["targetid"]));
            writer.Write("\" name=\"typeselection");
            writer.Write(HttpUtility.HtmlEncode(Request["targetid"]));
            writer.Write("\">\r\n        ");
            foreach (DataRow row in ranges.Rows) {
                string range = row["Target"].ToString();
                if (shownRanges.Contains(range)) {
                    continue;
                }
                shownRanges.Add(range);
                writer.Write("\r\n            <option value=\"");
                writer.Write(HttpUtility.HtmlEncode(row["IprangeID"]));
                writer.Write("\" ");
                if (Request["selectedIpRange"] == row["IprangeID"].ToString()) {
                    writer.Write("selected=\"selected\"");
                }
                writer.Write(">");
                writer.Write(HttpUtility.HtmlEncode(row["Target"]));
                writer.Write("</option>\r\n        ");
            }
            writer.Write("\r\n    </select>\r\n");
        }

        private void RenderReports(HtmlTextWriter writer) {
            DataTable reports;
            if ((bool)HttpContext.Current.Application["IsSqlServer"]) {
                reports = LS.DB.ExecuteDataset("SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports r\r\n                                                        JOIN sysobjects v ON v.name COLLATE DATABASE_DEFAULT = r.Reportquery COLLATE DATABASE_DEFAULT\r\n                                                        JOIN syscolumns c ON c.id = v.id\r\n                                                        WHERE c.name LIKE '%AssetID%' AND v.type='v'\r\n                                                        AND r.Reportquery NOT IN (SELECT report FROM tsysAssetGroupScan WHERE report IS NOT NULL)\r\n                                                        ORDER BY r.Reporttitle");
            } else {
                reports = LS.DB.ExecuteDataset("SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports AS r\r\n                                                    INNER JOIN tsysDBobjects AS o ON r.Reportquery = o.DBobjName\r\n                                                    WHERE o.Query LIKE '%AssetID%'\r\n                                                    AND r.Reportquery NOT IN (SELECT report FROM tsysAssetGroupScan WHERE report IS NOT NULL)\r\n                                                    ORDER BY r.Reporttitle");
            }
            writer.Write("\r\n        <select id=\"typeselection\" name=\"typeselection");
            writer.Write(HttpUtility.HtmlEncode(Request["targetid"]));
            writer.Write("\">\r\n            ");
            foreach (DataRow row in reports.Rows) {
                writer.Write("\r\n                <option value=\"");
                writer.Write(HttpUtility.HtmlEncode(row["Reportquery"]));
                writer.Write("\" ");
                if (Request["selectedReport"] == row["Reportquery"].ToString()) {
                    writer.Write("selected=\"selected\"");
                }
                writer.Write(">");
                writer.Write(HttpUtility.HtmlEncode(row["ReportName"]));
                writer.Write("</option>\r\n            ");
            }
            writer.Write("\r\n        </select>\r\n");
        }

        private void RenderAsset(HtmlTextWriter writer) {
            DataTable asset = string.IsNullOrEmpty(Request["assetid"])
                ? new DataTable()
                : LS.DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16 AS Icon FROM tblAssets\r\n                                INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssets.AssetID = @assetid", LS.DB.NewDBParameter("@assetid", Request["assetid"]));
            bool found = asset.Rows.Count > 0;
            if (found || !string.IsNullOrEmpty(Request["name"]) && !string.IsNullOrEmpty(Request["icon"])) {
                string assetName = found ? asset.Rows[0]["AssetName"].ToString() : Request["name"];
                string icon = found ? asset.Rows[0]["Icon"].ToString() : Request["icon"];
                writer.Write("\r\n        <table>\r\n            <tr>\r\n                <td>\r\n                    <table style=\"margin-top: 5px; white-space: nowrap;\">\r\n                        <tr>\r\n                            <td>\r\n                                <img alt=\"\" src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/");
                writer.Write(HttpUtility.HtmlEncode(icon));
                writer.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                            </td>\r\n                            <td>\r\n                                ");
                writer.Write(HttpUtility.HtmlEncode(assetName));
                writer.Write("\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td >\r\n                    <a href=\"\" name=\"selectsnmpoidasset");
                writer.Write(HttpUtility.HtmlEncode(Request["targetid"]));
                writer.Write("\" id=\"selectsnmpoidasset");
                writer.Write(HttpUtility.HtmlEncode(Request["targetid"]));
                writer.Write("\" class=\"btn selectsnmpoidasset\"><img alt=\"\" src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/fullscan.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;Change asset</a>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
                return;
            }
            writer.Write("\r\n        <a href=\"\" name=\"selectsnmpoidasset");
            writer.Write(HttpUtility.HtmlEncode(Request["targetid"]));
            writer.Write("\" id=\"selectsnmpoidasset");
            writer.Write(HttpUtility.HtmlEncode(Request["targetid"]));
            writer.Write("\" class=\"btn selectsnmpoidasset\"><img alt=\"\" src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/block.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;Select asset</a>\r\n    ");
        }

        private void RenderMappings(HtmlTextWriter writer) {
            List<LS.Models.Oid.OIDKey> keys = new LS.Controllers.OIDTargetController().GetOidTargetKeys(int.Parse(Request["tid"]));
            if (keys.Count == 0) {
                writer.Write("\r\n        No mappings.\r\n    ");
                return;
            }
            writer.Write("\r\n        <table cellpadding=\"0\" cellspacing=\"0\" class=\"oidmappinslist\">\r\n            ");
            foreach (LS.Models.Oid.OIDKey key in keys) {
                writer.Write("\r\n                <tr>\r\n                    <td>\r\n                        ");
                string title = string.IsNullOrEmpty(key.Label) ? key.Key : key.Label + " (" + key.Key + ")";
                writer.Write("\r\n                        <a href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("Report/report.aspx?det=web50OIDAssets&@label=");
                writer.Write(HttpUtility.UrlEncode(key.Label));
                writer.Write("&@key=");
                writer.Write(HttpUtility.UrlEncode(key.Key));
                writer.Write("&title=OID%20Data%20of:%20");
                writer.Write(HttpUtility.UrlEncode(title));
                writer.Write("\" title=\"OID Data of ");
                writer.Write(HttpUtility.HtmlEncode(title));
                writer.Write("\">\r\n                            ");
                if (string.IsNullOrEmpty(key.Label)) {
                    writer.Write("\r\n                                <span>");
                    writer.Write(HttpUtility.HtmlEncode(key.Key));
                    writer.Write("</span>\r\n                            ");
                } else {
                    writer.Write("\r\n                                <label>");
                    writer.Write(HttpUtility.HtmlEncode(key.Label));
                    writer.Write("</label><span>(");
                    writer.Write(HttpUtility.HtmlEncode(key.Key));
                    writer.Write(")</span>\r\n                            ");
                }
                writer.Write("\r\n                        </a>\r\n                    </td>\r\n                </tr>\r\n            ");
            }
            writer.Write("\r\n        </table>\r\n    ");
        }

        private void RenderImportExport(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n    <style type=\"text/css\">\r\n        .exporttarget {\r\n            background-color: rgb(228, 228, 228);\r\n        }\r\n\r\n        .tableinput {\r\n            width: 100%;\r\n        }\r\n        .dropdown-menu > li > a {\r\n            display: -webkit-box;\r\n        }\r\n        .targetwarning {\r\n            color: rgb(250,125,0)\r\n        }\r\n\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        var isExport = ");
            writer.Write(HttpUtility.HtmlEncode((Request["action"] == "ExportOIDs").ToString().ToLowerInvariant()));
            writer.Write(";\r\n        var hasNoTargets = ");
            writer.Write(HttpUtility.HtmlEncode((Request["targets"] == "").ToString().ToLowerInvariant()));
            writer.Write(";\r\n        var allAssetsSelected = true;\r\n\r\n        $('.oidCheckbox').click(function () {\r\n            if (isExport) GetSelectedTargets();\r\n        });\r\n\r\n        $('.oidTargetCheckbox').change(function () {\r\n            var targetid = $(this).attr('data-targetid');\r\n            $('#oidTargetsTable tr[data-targetid=\"' + targetid + '\"] .oidCheckbox').prop('checked', this.checked);\r\n            if (!isExport) CheckAssetTargetsAreFilled();\r\n            else GetSelectedTargets();\r\n        });\r\n\r\n        $('.oidAllTargetCheckbox').change(function() {\r\n            $(this).parents('.exportfile').find('.oidCheckbox').prop('checked', this.checked);\r\n            $(this).parents('.exportfile').find('.oidTargetCheckbox').prop('checked', this.checked);\r\n            if (!isExport) CheckAssetTargetsAreFilled();\r\n            else GetSelectedTargets();\r\n        });\r\n\r\n        $('.deletetarget').click(function (e) {\r\n            var targetid = $(this).attr('data-targetid');\r\n            $('#oidTargetsTable tr[data-targetid=\"' + targetid + '\"]').remove();\r\n            GetSelectedTargets();\r\n            e.preventDefault();\r\n        });\r\n\r\n        $('#fileSelect').on('input',  function() {\r\n            GetFileName();\r\n        });\r\n\r\n        function GetFileName() {\r\n            $('#importFileNameHidden').val($('#fileSelect').val());\r\n        }\r\n\r\n        function GetSelectedTargets() {\r\n            var checkedOids = [];\r\n            $('.oidCheckbox:checked').each(function() { checkedOids.push($(this).attr('id')); });\r\n            $('#selectedTargetsHidden').val(checkedOids);\r\n            if (checkedOids.length > 0) {\r\n                $('#dialogOK').show();\r\n            } else {\r\n                $('#dialogOK').hide();\r\n            }\r\n        }\r\n\r\n        $('input[type=file]').change(function () {\r\n            $('#importFileNameHidden').val(this.files[0]);\r\n        });\r\n\r\n        $(document).on('select', '.oidtargettype', function () {\r\n            alert('select');\r\n        });\r\n\r\n        $(document).off('change', '.oidtargettype');\r\n        $(document).on('change', '.oidtargettype', function () {\r\n            SetTargetForType($(this));\r\n        });\r\n\r\n        function SetTargetForType(element) {\r\n            $('.ui-widget-overlay').addClass('popupoverlay');\r\n            var type = element.val();\r\n            var targetId = element.parents(\"tr\").first().data('targetid');\r\n            var thisTarget = element.closest('tr').find('.typeselectiontd');\r\n            var prevTargetId = thisTarget.attr('data-previd');\r\n            var prevType = thisTarget.attr('data-prevtype');\r\n            if (type === '1') {\r\n                thisTarget.closest($('.oidmanufacturer')).closest('td').hide();\r\n                thisTarget.closest($('.oidmodel')).closest('td').hide();\r\n            } else {\r\n                thisTarget.closest($('.oidmanufacturer')).closest('td').show();\r\n                thisTarget.closest($('.oidmodel')).closest('td').show();\r\n            }\r\n            /* Don't set a previoustarget, if the types don't match (Selectbox issue)*/\r\n            if (prevType !== type) {\r\n                prevTargetId = '';\r\n            }\r\n            switch (type) {\r\n            case '1':\r\n                thisTarget.load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getasset&assetid=' + prevTargetId + '&targetid=' + targetId,\r\n                    function () {\r\n                        $('input[name=selectedsnmpoidasset' + targetId + ']').val('');\r\n                        getTargetTypeCallback(targetId, true);\r\n                        if (thisTarget.closest($('.selectedsnmpoidasset')).val() === '') selectSnmpOidAsset(targetId);\r\n                    });\r\n                break;\r\n            case '2':\r\n                thisTarget.load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassettypes&selectedAssetType=' + prevTargetId + '&targetid=' + targetId, getTargetTypeCallback(targetId, false));\r\n                break;\r\n            case '3':\r\n                thisTarget.load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassetgroups&dyn=0&selectedAssetGroup=' + prevTargetId + '&targetid=' + targetId, getTargetTypeCallback(targetId, false));\r\n                break;\r\n            case '4':\r\n                thisTarget.load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getassetgroups&dyn=1&selectedAssetGroup=' + prevTargetId + '&targetid=' + targetId, getTargetTypeCallback(targetId, false));\r\n                break;\r\n            case '5':\r\n                thisTarget.load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getipranges&selectedIpRange=' + prevTargetId + '&targetid=' + targetId, getTargetTypeCallback(targetId, false));\r\n                break;\r\n            case '6':\r\n                thisTarget.load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getreports&selectedReport=' + prevTargetId + '&targetid=' + targetId, getTargetTypeCallback(targetId, false));\r\n                break;\r\n            }\r\n        }\r\n\r\n        function getTargetTypeCallback(targetId, hideModel) {\r\n            if (targetId != undefined) {\r\n                if (hideModel) {\r\n                    $('input[name=manufacturer' + targetId + ']').hide();\r\n                    $('input[name=model' + targetId + ']').hide();\r\n                } else {\r\n                    $('input[name=manufacturer' + targetId + ']').show();\r\n                    $('input[name=model' + targetId + ']').show();\r\n                }\r\n            }\r\n            setTimeout(function () {\r\n                $('.ui-widget-overlay').removeClass('popupoverlay');\r\n                if ($('select[name=typeselection' + targetId + ']').length > 0) {\r\n                    $('select[name=typeselection' + targetId + ']').LSSlimSelect();\r\n                }\r\n            }, 500);\r\n            CheckAssetTargetsAreFilled();\r\n\r\n        }\r\n\r\n        function selectSnmpOidAsset(targetId) {\r\n            if (targetId != null) {\r\n                StandardAppendDialog(\r\n                    '");
            writer.Write(LS.General.PathPrefix());
            writer.Write("AssetActions.aspx?action=selectasset&typeexclusion=");
            writer.Write(HttpUtility.HtmlEncode(-1));
            writer.Write("',\r\n                    'Select asset',\r\n                    function (data) {\r\n                        var dat = JSON.parse(data);\r\n                        if (dat.Error) {\r\n                            CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n                        }\r\n                        else {\r\n                            $('input[name=selectedsnmpoidasset' + targetId + ']').val(dat.AddedRows[0][0]);\r\n                            $('td[name=target' + targetId +']').load(\r\n                                '");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getasset&name=' +\r\n                                encodeURI(dat.AddedRows[0][1]) +\r\n                                '&icon=' +\r\n                                encodeURI(dat.AddedRows[0][2]) + '&targetid=' + targetId,\r\n                                getTargetTypeCallback(targetId, true));\r\n                        }\r\n                    },\r\n                    '900px');\r\n            };\r\n        }\r\n\r\n        function CheckAssetTargetsAreFilled() {\r\n            allAssetsSelected = true;\r\n            var targetsToTrigger = $('.oidtargettype');\r\n            $.each(targetsToTrigger,\r\n                function() {\r\n                    HasTargetAssigned($(this));\r\n                });\r\n            if (allAssetsSelected === true) {\r\n                $('#labelalert').hide();\r\n                $('#dialogOK').prop('disabled', false);\r\n                $('#dialogOK').removeClass(\"ui-state-disabled\");\r\n            } else {\r\n                $('#labelalert').show();\r\n                $('#dialogOK').prop('disabled', true);\r\n                $('#dialogOK').addClass(\"ui-state-disabled\");\r\n            }\r\n        }\r\n\r\n        function HasTargetAssigned(element) {\r\n            var type = element.val();\r\n            var targetId = element.parents(\"tr\").first().data('targetid');\r\n            if (type === '1') {\r\n                if (targetId != null) {\r\n                    if ($('input[name=cb' + targetId + ']').is(':checked')) {\r\n                        var test = $('input[name=selectedsnmpoidasset' + targetId + ']').val();\r\n                        if (test === '') {\r\n                            allAssetsSelected = false;\r\n                        }\r\n                    }\r\n                }\r\n            }\r\n        }\r\n\r\n        $(document).off('click', '#FormImportExportOIDs .selectsnmpoidasset');\r\n        $(document).on('click', '#FormImportExportOIDs .selectsnmpoidasset', function (e) {\r\n            e.preventDefault();\r\n            var targetId = $(this).parents(\"tr.importtarget\").first().data('targetid');\r\n            selectSnmpOidAsset(targetId);\r\n        });\r\n\r\n\r\n\r\n        function setManufacturerSuggestions() {\r\n            var list = new Array();\r\n            ");
            foreach (string manufacturer in ViewModel.Manufacturers) {
                writer.Write("\r\n                list.push('");
                writer.Write(HttpUtility.JavaScriptStringEncode(manufacturer));
                writer.Write("');\r\n            ");
            }
            writer.Write("\r\n            $( \".oidmanufacturer\" ).autocomplete({\r\n                source: list\r\n            });\r\n        }\r\n\r\n        function setModelSuggestions() {\r\n            var list = new Array();\r\n            ");
            foreach (string model in ViewModel.Models) {
                writer.Write("\r\n                list.push('");
                writer.Write(HttpUtility.JavaScriptStringEncode(model));
                writer.Write("');\r\n            ");
            }
            writer.Write("\r\n            $( \".oidmodel\" ).autocomplete({\r\n                source: list\r\n            });\r\n        }\r\n\r\n        $(document).ready(function () {\r\n            GetSelectedTargets();\r\n            if (isExport && hasNoTargets) {\r\n                $('#dialogOK').hide();\r\n            }\r\n            if (!isExport) {\r\n                var targetsToTrigger = $('.oidtargettype');\r\n                $.each(targetsToTrigger,\r\n                    function() {\r\n                        SetTargetForType($(this));\r\n                    });\r\n                setManufacturerSuggestions();\r\n                setModelSuggestions();\r\n            }\r\n            setTimeout(function () {\r\n                $('#oidTargetsTable .oidtargettype').each(function () {\r\n                    $('#oidTargetsTable #' + $(this).attr('id')).LSSlimSelect(false);\r\n                });\r\n            }, 500);\r\n        });\r\n    </script>\r\n\r\n    ");
            container.Controls[1].RenderControl(writer);
            writer.Write("\r\n");
        }

        private void RenderLoadImport(HtmlTextWriter writer) {
            bool isMib = Request["action"] == "LoadImportMib";
            writer.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        setTimeout(function() {\r\n            $('#tempForm').remove();\r\n        }, 1);\r\n        ");
            if (isMib) {
                writer.Write("\r\n            $('#dialogOK').remove();\r\n        ");
            } else {
                writer.Write("\r\n            $('#dialogOK').prop('disabled', true);\r\n            $('#dialogOK').addClass(\"ui-state-disabled\");\r\n        ");
            }
            writer.Write("\r\n    });\r\n\r\n    $(document).off('click', '#fileSelect');\r\n    $(document).on('click', '#fileSelect',\r\n        function (e) {\r\n            $('#fileSelect').val('');\r\n        });\r\n\r\n    $(document).off('change', '#fileSelect');\r\n    $(document).on('change', '#fileSelect',\r\n        function (e) {\r\n            if (e.target.files.length > 20) {\r\n                CustomAlert('Maximum files allowed is 20.', 'Error', 'error');\r\n                $(this).val('');\r\n            }\r\n            else if (e.target.files.length > 0) {\r\n                $('#dialogOK').prop('disabled', false);\r\n                $('#dialogOK').removeClass(\"ui-state-disabled\");\r\n                var data = new FormData();\r\n                for (var i = 0; i < e.target.files.length; i++) {\r\n                    data.append(\"importFile\" + i, e.target.files[i]);\r\n                }\r\n                $('#ImportOIDForm').html('<img class=\"loadingGif\" src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/loading.gif\" height=\"24\" width=\"24\" style=\"margin-top:15px;\" />');\r\n                $.ajax({\r\n                    url: '");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=");
            writer.Write(HttpUtility.HtmlEncode(Request["action"].Substring(4)));
            writer.Write("',\r\n                    type: \"POST\",\r\n                    data: data,\r\n                    processData: false,\r\n                    contentType: false,\r\n                    success: function (result) {\r\n                        $('#ImportOIDForm').html(result);\r\n                        $('#ImportOIDForm').css(\"margin-top\", \"15px\");\r\n                        SetDialogPosition();\r\n                    },\r\n                    error: function (result) {\r\n                        CustomAlert(result.responseText, 'Error');\r\n                    }\r\n                });\r\n            }\r\n        });\r\n\r\n</script>\r\n    <form id=\"tempForm\"> </form>\r\n    <table>\r\n        <tr>\r\n            <td>\r\n                <input type=\"file\" id=\"fileSelect\"  accept=\"");
            writer.Write(Request["action"] == "LoadImportOIDs" ? ".ls.oid" : ".mib,.my,.txt,.sming,.smiv1,.smiv2");
            writer.Write("\" style=\"width: 600px\" ");
            if (isMib) {
                writer.Write("multiple=\"multiple\"");
            }
            writer.Write("/>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <div id=\"ImportOIDForm\">\r\n    </div>\r\n\r\n");
        }

        private void RenderMibBrowser(HtmlTextWriter writer, bool isImport) {
            writer.Write("\r\n    <style type=\"text/css\">\r\n        #mibUploadFrm #oidtree {\r\n            min-width: 250px;\r\n            max-width: 1300px;\r\n        }\r\n        ");
            if (isImport) {
                writer.Write("\r\n            #mibUploadFrm #oidtree #mibTreeSearch {\r\n                position: fixed;\r\n                left: ");
                writer.Write(HttpUtility.HtmlEncode(LS.General.GetNavigationLeftWidth() + 30));
                writer.Write("px;\r\n                top: ");
                writer.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 92));
                writer.Write("px;\r\n            }\r\n        ");
            }
            writer.Write("\r\n        #mibUploadFrm #oidtree {\r\n            border: solid 1px #cccccc;\r\n            margin-top: 15px;\r\n            position: relative;\r\n            float: left;\r\n            ");
            if (LS.User.Current().DarkMode) {
                writer.Write("\r\n                box-shadow: inset 0 0 7px var(--global-neutral-70);\r\n            ");
            } else {
                writer.Write("\r\n                box-shadow: inset 0 0 7px #cccccc;\r\n            ");
            }
            writer.Write("\r\n        }\r\n        #mibUploadFrm #oidtree #oidtreeinner {\r\n            overflow: auto;\r\n            position: absolute;\r\n            left: 5px;\r\n            margin: ");
            writer.Write(isImport ? "46" : "10");
            writer.Write("px 0px 15px 5px;\r\n            min-width: 250px;\r\n        }\r\n        #mibUploadFrm #oidtree #toggleAll {\r\n            position: fixed;\r\n            top: ");
            writer.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + (isImport ? 125 : 89)));
            writer.Write("px;\r\n        }\r\n        #mibUploadFrm #oidinfo {\r\n            width: 370px;\r\n            overflow: auto;\r\n            float: left;\r\n            border: solid 1px #cccccc;\r\n            margin-top: 15px;\r\n        }\r\n        #mibUploadFrm div div a {\r\n            cursor: pointer;\r\n        }\r\n        #mibUploadFrm div div a:hover {\r\n            text-decoration: none;\r\n            color: var(--text-link-system);\r\n        }\r\n        #mibUploadFrm .selectedOid > a {\r\n            font-weight: bold;\r\n        }\r\n        #mibUploadFrm .highlightedOid {\r\n            color: var(--text-link-system);\r\n        }\r\n        #mibButtons {\r\n            margin-right: 387px;\r\n            margin-top: 10px;\r\n            float: right;\r\n        }\r\n        #mibButtons a {\r\n            margin-right: 7px;\r\n        }\r\n        .oidinfo strong {\r\n            white-space: nowrap;\r\n        }\r\n        .oidinfodata {\r\n            word-wrap: break-word;\r\n            max-width: 320px;\r\n        }\r\n        .oidinfodata ul {\r\n            margin: 0px 0px 0px 15px;\r\n            padding: 0px;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            setTimeout(function () {\r\n                $(window).trigger('resize');\r\n                $('#mibTreeSearch').val('');\r\n            }, 10);\r\n        });\r\n\r\n        $(document).off('click', '#mibUploadFrm .collapseRegion');\r\n        $(document).on('click', '#mibUploadFrm .collapseRegion', function (e) {\r\n            var collapsed = $(this).data('collapsed') === true;\r\n            if (collapsed) {\r\n                $(this).parent().find('> div').show();\r\n                $(this).data('collapsed', false);\r\n                $(this).attr('src', '");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/collapse.gif');\r\n            } else {\r\n                $(this).parent().find('> div').hide();\r\n                $(this).data('collapsed', true);\r\n                $(this).attr('src', '");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/expand.gif');\r\n            }\r\n        });\r\n\r\n        $(document).off('click', '#mibUploadFrm #toggleAll');\r\n        $(document).on('click', '#mibUploadFrm #toggleAll', function (e) {\r\n            e.preventDefault();\r\n            var parent = $(this).prev();\r\n            if ($(this).data(\"expanded\") === true) {\r\n                parent.find('> div div').hide();\r\n                $(this).data(\"expanded\", false);\r\n                parent.find('.collapseRegion').data('collapsed', true).attr('src', '");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/expand.gif');\r\n                $(this).html('Show all');\r\n            } else {\r\n                parent.find('> div div').show();\r\n                $(this).data(\"expanded\", true);\r\n                parent.find('.collapseRegion').data('collapsed', false).attr('src', '");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/collapse.gif');\r\n                $(this).html('Hide all');\r\n            }\r\n        });\r\n\r\n        $(document).off('change', '#mibUploadFrm .treeviewCheckbox');\r\n        $(document).on('change', '#mibUploadFrm .treeviewCheckbox', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).closest('div').addClass('selectedOid');\r\n            } else {\r\n                $(this).closest('div').removeClass('selectedOid');\r\n            }\r\n\r\n            if ($('#mibUploadFrm .selectedOid').length > 0) {\r\n                $('#dialogAddToTarget').show();\r\n                $('#dialogMakeNewTarget').show();\r\n            } else {\r\n                $('#dialogAddToTarget').hide();\r\n                $('#dialogMakeNewTarget').hide();\r\n            }\r\n        });\r\n\r\n        $(document).off('click', '#dialogAddToTarget');\r\n        $(document).on('click', '#dialogAddToTarget', function (e) {\r\n            e.preventDefault();\r\n            if (featureAllowed()) {\r\n                StandardAppendDialog('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=selectoidtarget', 'Select OID scanning target', function(data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, 'Error', 'error');\r\n                    }\r\n                    else {\r\n                        ShowLoading();\r\n                        var oids = new Array();\r\n                        $('#mibUploadFrm .selectedOid').each(function () {\r\n                            oids.push($(this).find('a').attr('rel'));\r\n                        });\r\n                        $.post('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=AddOidsToTarget', {targetid: data.ReturnValue, oids: JSON.stringify(oids)}, function (data) {\r\n                            HideLoading();\r\n                            data = JSON.parse(data);\r\n                            if (data.Error) {\r\n                                CustomAlert(data.Emsg, 'Error', 'error');\r\n                            }\r\n                            else {\r\n                                $(window).trigger('resize');\r\n                            }\r\n                        });\r\n                    }\r\n                }, '650px');\r\n            }\r\n        });\r\n\r\n        $(document).off('click', '#dialogMakeNewTarget');\r\n        $(document).on('click', '#dialogMakeNewTarget', function (e) {\r\n            e.preventDefault();\r\n            if (featureAllowed()) {\r\n                var oids = new Array();\r\n                $('#mibUploadFrm .selectedOid').each(function () {\r\n                    oids.push($(this).find('a').attr('rel'));\r\n                });\r\n                StandardAppendDialog('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=AddTarget', \"Add Custom OID Scanning Target\", function (data) {\r\n                    var r = JSON.parse(data);\r\n                    if (r.Error) {\r\n                        $(\".ui-dialog-buttonpane .verror\").remove();\r\n                        $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n                        return false;\r\n                    } else {\r\n                        $(window).trigger('resize');\r\n                    }\r\n                }, '700', JSON.stringify(oids));\r\n            }\r\n        });\r\n\r\n        $(window).resize(function () {\r\n            $('#oidtree').css('height', parseInt($(window).height()) - parseInt('");
            writer.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 144));
            writer.Write("') + 'px');\r\n            $('#oidtree').css('width', (parseInt($(window).width()) - parseInt('");
            writer.Write(HttpUtility.HtmlEncode(LS.General.GetNavigationLeftWidth()));
            writer.Write("') - 420) + 'px');\r\n            $('#oidtree #toggleAll').css('left', (parseInt($('#oidtree').width()) + 220 - 65) + 'px');\r\n            $('#oidinfo').css('height', parseInt($('#oidtree').height()) + 'px');\r\n            ");
            if (isImport) {
                writer.Write("\r\n                $('#oidtree #mibTreeSearch').css('width', (");
                writer.Write("parseInt($('#oidtree').width()) - 30");
                writer.Write(") + 'px');\r\n                $('#oidtree #mibTreeSearch').css('background', 'url(\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/search12.png\") ' + (parseInt($('#mibTreeSearch').width()) - 9) + 'px center no-repeat ");
                writer.Write(LS.User.Current().DarkMode ? "var(--global-dark-50)" : "#ffffff");
                writer.Write("');\r\n            ");
            }
            writer.Write("\r\n            $('#mibUploadFrm #oidtree #oidtreeinner').css('height', (parseInt($('#oidtree').height()) - ");
            writer.Write(isImport ? "48" : "13");
            writer.Write(") + 'px');\r\n            $('#mibUploadFrm #oidtree #oidtreeinner').css('width', (parseInt($('#oidtree').width()) - 10) + 'px');\r\n            $('#mibButtons').css('margin-right', parseInt($(window).width()) - parseInt($('#oidtree').width()) - 230 + 'px');\r\n\r\n            $('#contentSite').css('min-height', parseInt($(window).height()) - parseInt('");
            writer.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            writer.Write("') - 25 + 'px');\r\n        });\r\n\r\n        $(document).off('keydown', '#mibTreeSearch');\r\n        $(document).on('keydown', '#mibTreeSearch', function (e) {\r\n            var keyCode = (e.keyCode ? e.keyCode : e.which);\r\n            if (keyCode === 13) {\r\n                e.preventDefault();\r\n                e.stopPropagation();\r\n                searchOidsOnline();\r\n            }\r\n            return event.keyCode != 13;\r\n        });\r\n\r\n        ");
            if (isImport) {
                writer.Write("\r\n            $(document).on('keyup', '#mibTreeSearch', function () {\r\n                clearTimeout(window.mibTreeSearch);\r\n                window.mibTreeSearch = setTimeout(filterMibTree, 1000);\r\n            });\r\n\r\n            function filterMibTree() {\r\n                $('#mibUploadFrm .treeviewCheckbox').prop('checked', false);\r\n                $('#mibUploadFrm .selectedOid').removeClass('selectedOid');\r\n                $('#mibUploadFrm .highlightedOid').removeClass('highlightedOid');\r\n                $('#oidinfo').html('').css('box-shadow', 'none');\r\n\r\n                var treeRoot = $('#oidtree > div');\r\n                treeRoot.find(' > div div').show();\r\n                $('#toggleAll').data(\"expanded\", true);\r\n                treeRoot.find('.collapseRegion').data('collapsed', false).attr('src', '");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/collapse.gif');\r\n                $('#toggleAll').html('Hide all');\r\n\r\n                var srch = $('#mibTreeSearch').val().toLowerCase();\r\n                if (srch === '') $(\"#oidtree > div *\").show();\r\n                else {\r\n                    $(\"#oidtree > div div\").hide();\r\n                    $(\"#oidtree > div div\").each(function () {\r\n                        var link = $(this).find('> a');\r\n                        if (link.attr('rel').toLowerCase().indexOf(srch) > 0) {\r\n                            $(this).show();\r\n                            showTreeParents($(this));\r\n                        }\r\n                    });\r\n                }\r\n            }\r\n\r\n            function showTreeParents(element) {\r\n                var parent = element.parent();\r\n                if (parent.length > 0) {\r\n                    if (parent.is('div')) parent.show();\r\n                    if (parent.attr('id') != 'oidtreeinner') showTreeParents(parent);\r\n                }\r\n            }\r\n        ");
            } else {
                writer.Write("\r\n            $(document).off('click', '#oidexplorersearchbtn');\r\n            $(document).on('click', '#oidexplorersearchbtn', function (e) {\r\n                e.preventDefault();\r\n                searchOidsOnline();\r\n            });\r\n\r\n            function searchOidsOnline() {\r\n                $('#mibUploadFrm .treeviewCheckbox').prop('checked', false);\r\n                $('#mibUploadFrm .selectedOid').removeClass('selectedOid');\r\n                $('#mibUploadFrm .highlightedOid').removeClass('highlightedOid');\r\n                $('#oidinfo').html('').css('box-shadow', 'none');\r\n                $('#oidtree #toggleAll').remove();\r\n\r\n                var search = $('#mibTreeSearch').val();\r\n                if (search === '') $('#oidtreeinner').html('Please enter a search parameter.');\r\n                else if (search.length < 4) $('#oidtreeinner').html('Search parameter too short.');\r\n                else\r\n                {\r\n                    $('#oidtreeinner').html('<img class=\"loadingGif\" alt=\"\" src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/loading.gif\"/>');\r\n                    ShowLoading();\r\n                    $('#oidSearchWarning').html('');\r\n                    $('#oidtreeinner').load(\r\n                        '");
                writer.Write(LS.General.PathPrefix());
                writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=loadmibsearch',\r\n                        { search: search },\r\n                        function(response, status, xhr)\r\n                        {\r\n                            if (status === \"error\")\r\n                            {\r\n                                HideLoading();\r\n                                $('#oidtreeinner').html(xhr.responseText === '' ? (xhr.statusText === '' ? 'An error occurred. The MIB Library might not be reachable.' : xhr.statusText) : xhr.responseText);\r\n                            }\r\n                            else\r\n                            {\r\n                                ProcessMibSearchResults(response, status, xhr);\r\n                            }\r\n                        }\r\n                    );\r\n                }\r\n            }\r\n\r\n            function ProcessMibSearchResults(data, textStatus, xhr)\r\n            {\r\n                if (xhr.status === 200)\r\n                {\r\n                    var tempDiv = $('<div>').html(data);\r\n                    var totalResultCount = parseInt(tempDiv.find('#totalSearchResultCount').text()) || 0;\r\n\r\n                    if (totalResultCount === 0)\r\n                    {\r\n                        $('#oidtreeinner').html('No OIDs found using the given search parameter.');\r\n                    }\r\n                    else\r\n                    {\r\n                        if (totalResultCount === 500)\r\n                        {\r\n                            $('#oidSearchWarning').html('Warning: only the top 500 results are shown.');\r\n                        }\r\n                        $('#oidtreeinner').html(data);\r\n                        $('#oidtree').append('<a href=\"#\" id=\"toggleAll\" style=\"float: right; margin-right: 10px; margin-top: 5px;\" data-expanded=\"false\">Show all</a>');\r\n                        $('#oidtree #toggleAll').css('left', (parseInt($('#oidtree').width()) + 220 - 65) + 'px');\r\n                    }\r\n                }\r\n                else if (xhr.status === 204)\r\n                {\r\n                    $('#oidtreeinner').html('No OIDs found using the given search parameter.');\r\n                }\r\n                else\r\n                {\r\n                    $('#oidtreeinner').html(xhr.status + ' An unexpected error occurred.');\r\n                }\r\n\r\n                HideLoading();\r\n            }\r\n        ");
            }
            writer.Write("\r\n\r\n        $(document).on('click', '#cancelMibImport', function (e) {\r\n            e.preventDefault();\r\n            $('#LoadImportMib').load('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=LoadImportMib');\r\n        });\r\n\r\n        $(document).off('click', '#oidtreeinner a, #oidtreeinner img');\r\n        $(document).on('click', '#oidtreeinner a, #oidtreeinner img', function () {\r\n            var link = $(this).parent().find('> a');\r\n            $('.highlightedOid').removeClass('highlightedOid');\r\n            link.addClass('highlightedOid');\r\n            $.post('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=oidinfo', { data: link.attr('rel') }, function (data) {\r\n                $('#oidinfo').html(data);\r\n                $('#oidinfo').css('box-shadow', 'inset 0 0 4px #0078D7');\r\n            });\r\n        });\r\n    </script>\r\n    <form id=\"mibUploadFrm\">\r\n        ");
            if (!isImport) {
                writer.Write("\r\n            <div>\r\n                <table>\r\n                    <tr>\r\n                        <td><input type=\"text\" placeholder=\"Search...\" id=\"mibTreeSearch\" class=\"stylish\" value=\"\" style=\"width: 350px;\"/></td>\r\n                        <td><a href=\"#\" class=\"btn\" id=\"oidexplorersearchbtn\"><img alt=\"Search\" src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/searchicon.png\" width=\"14\" height=\"14\" class=\"dark-invert\"/></a></td>\r\n                        <td>&nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel='1To search specific MIB files or OID references, you can use double quotes like \"CISCO-DM-MIB\" or \"1.3.6.1.4.1.9.9.302\".' /></td>\r\n                        <td><span id=\"oidSearchWarning\" class=\"rred\" style=\"margin-left: 10px;\"></span></td>\r\n                    </tr>\r\n                </table>\r\n            </div>\r\n        ");
            }
            if (ViewModel.DefinitionZipFiles != null && ViewModel.DefinitionZipFiles.Count > 0) {
                writer.Write("\r\n            <script type=\"text/javascript\">\r\n                $(document).ready(function () {\r\n                    StandardDialog('");
                writer.Write(LS.General.PathPrefix());
                writer.Write("Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=getzipfiles&files=");
                writer.Write(HttpUtility.UrlEncode(string.Join("|||", ViewModel.DefinitionZipFiles)));
                writer.Write("', 'Multiple definitions detected in MIB file');\r\n                });\r\n            </script>\r\n        ");
            }
            if (!string.IsNullOrEmpty(ViewModel.ImportOidError)) {
                writer.Write("\r\n            <div class=\"rred\" style=\"max-width: 900px; overflow: auto;\">\r\n                <span>\r\n                    <br/>\r\n                    ");
                writer.Write(HttpUtility.HtmlEncode(ViewModel.ImportOidError).Replace("\n", "<br/>"));
                writer.Write("\r\n                </span>\r\n            </div>\r\n        ");
            } else {
                writer.Write("\r\n            <div id=\"oidtree\">\r\n                ");
                if (isImport) {
                    writer.Write("\r\n                    <input type=\"text\" placeholder=\"Search...\" id=\"mibTreeSearch\" class=\"stylish\" value=\"\"/>\r\n                ");
                }
                writer.Write("\r\n                <div id=\"oidtreeinner\">\r\n                    ");
                if (isImport && ViewModel.MibNodesUpload != null && ViewModel.MibNodesUpload.Count > 0) {
                    Response.Write(new LS.Widgets.WidgetBuilder().RenderDisplayPrintItems(ViewModel.MibNodesUpload, 0));
                    writer.Write("\r\n                        <br />\r\n                    ");
                } else {
                    writer.Write("\r\n                        Please enter a search parameter.\r\n                    ");
                }
                writer.Write("\r\n                </div>\r\n                ");
                if (isImport) {
                    writer.Write("\r\n                    <a href=\"#\" id=\"toggleAll\" style=\"float: right; margin-right: 10px; margin-top: 5px;\" data-expanded=\"false\">Show all</a>\r\n            ");
                }
                writer.Write("\r\n            </div>\r\n            <div id=\"oidinfo\"></div>\r\n            <br class=\"clear\"/>\r\n            <div id=\"mibButtons\">\r\n                ");
                string buttonStyle = "display: none;" + (ViewModel.MigrateToNetworkDiscovery ? "pointer-events: none;" : string.Empty);
                writer.Write(new LS.CustomControls.LsButtonControl {
                    ID = "dialogAddToTarget",
                    Text = "Add to existing target",
                    Title = "Add to existing target",
                    IsDisabled = ViewModel.MigrateToNetworkDiscovery,
                    CustomStyle = buttonStyle,
                    Icon = new LS.CustomControls.LsIconControl { Image = "arrow-merge.png", Size = 13, CustomStyle = "padding-top: 2px;" }
                });
                writer.Write("\r\n                ");
                writer.Write(new LS.CustomControls.LsButtonControl {
                    ID = "dialogMakeNewTarget",
                    Text = "Add to new target",
                    Title = "Add to new target",
                    IsDisabled = ViewModel.MigrateToNetworkDiscovery,
                    CustomStyle = buttonStyle,
                    Icon = new LS.CustomControls.LsIconControl { Image = "plus.png", Size = 10, CustomStyle = "padding-top: 2px;" }
                });
                writer.Write("\r\n                ");
                if (isImport) {
                    writer.Write("\r\n                    <a href=\"#\" id=\"cancelMibImport\" class=\"btn\" role=\"button\">Cancel</a>\r\n                ");
                }
                writer.Write("\r\n            </div>\r\n        ");
            }
            writer.Write("\r\n    </form>\r\n");
        }

        private void RenderSelectTarget(HtmlTextWriter writer, Control container) {
            writer.Write("\r\n    <style type=\"text/css\">\r\n        #selectoidtargetFrm tbody > tr.selectedoidtarget, #selectoidtargetFrm tbody > tr.selectedoidtarget td {\r\n            color: #ffffff;\r\n            background-color: #0078D7;\r\n        }\r\n        #selectoidtargetFrm table td div {\r\n            width: 120px;\r\n            overflow: hidden;\r\n            word-wrap: break-word;\r\n            text-overflow: ellipsis;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            $('.appendDialog').next().find('.dialogOK').prop('disabled', true);\r\n            $('.appendDialog').next().find('.dialogOK').addClass(\"ui-state-disabled\");\r\n        });\r\n\r\n        $(document).off('click', '#selectoidtargetFrm .oidtargetselect');\r\n        $(document).on('click', '#selectoidtargetFrm .oidtargetselect', function (e) {\r\n            e.stopPropagation();\r\n\r\n            $('#selectoidtargetFrm .oidtargetselect').prop('checked', false);\r\n            $(this).prop('checked', true);\r\n\r\n            $('#selectoidtargetFrm tbody tr.selectedoidtarget').removeClass('selectedoidtarget');\r\n            $(this).closest('tr').addClass('selectedoidtarget');\r\n\r\n            $('#selectedOidTarget').val($(this).closest('tr').attr('data-id'));\r\n\r\n            $('.appendDialog').next().find('.dialogOK').prop('disabled', false);\r\n            $('.appendDialog').next().find('.dialogOK').removeClass(\"ui-state-disabled\");\r\n        });\r\n\r\n        $(document).off('click', '#selectoidtargetFrm tbody tr');\r\n        $(document).on('click', '#selectoidtargetFrm tbody tr', function () {\r\n            $(this).find('input[type=\"radio\"]').trigger('click');\r\n        });\r\n    </script>\r\n    ");
            container.Controls[2].RenderControl(writer);
            writer.Write("\r\n");
        }

        private static void RenderInfoRow(HtmlTextWriter writer, string prefix, string caption, string value) {
            writer.Write(prefix);
            writer.Write(caption);
            writer.Write(":</strong>&nbsp;</td>\r\n                                        <td class=\"stippel oidinfodata\">\r\n                                            <span>");
            writer.Write(value);
            writer.Write("</span>\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
        }

        private static void RenderInfoList(HtmlTextWriter writer, string caption, List<string> items) {
            writer.Write("\r\n                                    <tr>\r\n                                        <td align=\"right\" valign=\"top\"><strong>");
            writer.Write(caption);
            writer.Write(":</strong>&nbsp;</td>\r\n                                        <td class=\"stippel oidinfodata\">\r\n                                            ");
            if (items.Count > 1) {
                writer.Write("\r\n                                                <ul>\r\n                                                    ");
                foreach (string item in items) {
                    writer.Write("\r\n                                                        <li>");
                    writer.Write(HttpUtility.HtmlEncode(item));
                    writer.Write("</li>\r\n                                                    ");
                }
                writer.Write("\r\n                                                </ul>\r\n                                            ");
            } else {
                writer.Write("\r\n                                                <span>");
                writer.Write(HttpUtility.HtmlEncode(items[0]));
                writer.Write("</span>\r\n                                            ");
            }
            writer.Write("\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
        }

        private void RenderOidInfo(HtmlTextWriter writer) {
            LS.Models.Oid.OidObject oid = JsonConvert.DeserializeObject<LS.Models.Oid.OidObject>(Request["data"]);
            writer.Write("\r\n\r\n    <table width=\"330\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" class=\"oidinfo\">\r\n        <tr>\r\n            <td height=\"64\" valign=\"top\" class=\"stippel\">\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"margin-top: 15px;\">\r\n                    <tr>\r\n                        <td width=\"70\" >\r\n                            <img width=\"64\" height=\"64\" src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/oid64.png\" vspace=\"3\" hspace=\"14\"/>&nbsp;\r\n                        </td>\r\n                        <td>\r\n                            <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                                <tr>\r\n                                    <td class=\"lijntje oidinfodata\">\r\n                                        <span class=\"bigt\">");
            writer.Write(HttpUtility.HtmlEncode(oid.Names != null && oid.Names.Count > 0 ? oid.Names[0] : oid.Oid));
            writer.Write("</span>\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\r\n                                        <span style=\"word-wrap:break-word; width: 250px;\">");
            writer.Write(HttpUtility.HtmlEncode(oid.Oid));
            writer.Write("</span>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            if (!ViewModel.License.HasAccessToFeatures()) {
                writer.Write("\r\n                    <div style=\"margin-bottom: 10px;\">\r\n                        ");
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 8.ToString());
                writer.Write("\r\n                    </div>\r\n                ");
            } else {
                RenderOidDetails(writer, oid);
            }
            writer.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n");
        }

        private void RenderOidDetails(HtmlTextWriter writer, LS.Models.Oid.OidObject oid) {
            const string rowStart = "\r\n                                    <tr>\r\n                                        <td align=\"right\" valign=\"top\"><strong>";
            writer.Write("\r\n                    <div class=\"mcontentpc\">\r\n                        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                            ");
            if (oid.Names != null && oid.Names.Count > 1) {
                writer.Write("\r\n                                <tr>\r\n                                    <td align=\"right\" valign=\"top\"><strong>Alternate names:</strong>&nbsp;</td>\r\n                                    <td class=\"stippel oidinfodata\">\r\n                                        <span>");
                writer.Write(HttpUtility.HtmlEncode(string.Join(", ", oid.Names.GetRange(1, oid.Names.Count - 1))));
                writer.Write("</span>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
            }
            bool showDetails = ViewModel.MibShowInaccessible
                || !string.IsNullOrEmpty(oid.Access) && oid.Access.ToLowerInvariant() != "uninitialized" && oid.Access.ToLowerInvariant() != "notaccessible";
            if (showDetails) {
                if (!string.IsNullOrEmpty(oid.Module)) {
                    RenderInfoRow(writer, rowStart, "Module", HttpUtility.HtmlEncode(oid.Module));
                }
                if (!string.IsNullOrEmpty(oid.Usage)) {
                    RenderInfoRow(writer, rowStart, "Usage", HttpUtility.HtmlEncode(oid.Usage));
                }
                if (!string.IsNullOrEmpty(oid.Type)) {
                    RenderInfoRow(writer, rowStart, "Type", HttpUtility.HtmlEncode(oid.Type));
                }
                if (!string.IsNullOrEmpty(oid.Syntax)) {
                    string syntax = LS.Strings.ReplaceAll(oid.Syntax.Replace("}", ""), new string[] { "<", ">" }, new Func<string, string>(HttpUtility.HtmlEncode));
                    RenderInfoRow(writer, rowStart, "Syntax", LS.Strings.ReplaceAll(syntax, new string[] { "{", ", " }, "</br>"));
                }
                if (!string.IsNullOrEmpty(oid.DisplayHint)) {
                    RenderInfoRow(writer, "\r\n                                    <tr>\r\n                                        <td align=\"right\" valign=\"top\" style=\"width: 100px;\"><strong>", "Display-hint", HttpUtility.HtmlEncode(oid.DisplayHint));
                }
                if (!string.IsNullOrEmpty(oid.Access)) {
                    RenderInfoRow(writer, rowStart, "Access", HttpUtility.HtmlEncode(oid.Access));
                }
                if (!string.IsNullOrEmpty(oid.Status)) {
                    RenderInfoRow(writer, rowStart, "Status", HttpUtility.HtmlEncode(oid.Status));
                }
            }
            if (oid.Descriptions.Count > 0 && (oid.Descriptions.Count != 1 || !string.IsNullOrEmpty(oid.Descriptions[0]))) {
                writer.Write("\r\n                                <tr>\r\n                                    <td align=\"right\" valign=\"top\"><strong>Description:</strong>&nbsp;</td>\r\n                                    <td class=\"stippel oidinfodata oiddescription\">\r\n                                        ");
                if (oid.Descriptions.Count > 1) {
                    writer.Write("\r\n                                            <ul>\r\n                                                ");
                    foreach (string description in oid.Descriptions) {
                        writer.Write("\r\n                                                    <li>");
                        writer.Write(LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtml(description));
                        writer.Write("</li>\r\n                                                ");
                    }
                    writer.Write("\r\n                                            </ul>\r\n                                        ");
                } else {
                    writer.Write("\r\n                                            <span>");
                    writer.Write(LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtml(oid.Descriptions[0]));
                    writer.Write("</span>\r\n                                        ");
                }
                writer.Write("\r\n                                    </td>\r\n                                </tr>\r\n                            ");
            }
            if (showDetails) {
                if (oid.Asn1Oids != null && oid.Asn1Oids.Count > 0) {
                    RenderInfoList(writer, "ASN1 OIDs", oid.Asn1Oids);
                }
                if (oid.IriOids != null && oid.IriOids.Count > 0) {
                    RenderInfoList(writer, "IRI OIDs", oid.IriOids);
                }
                if (!string.IsNullOrEmpty(oid.IriByOidInfo)) {
                    RenderInfoRow(writer, rowStart, "IRI by OID info", HttpUtility.HtmlEncode(oid.IriByOidInfo));
                }
            }
            if (oid.Mibs != null && oid.Mibs.Count > 0) {
                writer.Write("\r\n                                <tr>\r\n                                    <td align=\"right\" valign=\"top\"><strong>MIBs:</strong>&nbsp;</td>\r\n                                    <td class=\"stippel oidinfodata\">\r\n                                        ");
                if (oid.Mibs.Count > 1) {
                    writer.Write("\r\n                                            <ul>\r\n                                                ");
                    foreach (string mib in oid.Mibs) {
                        writer.Write("\r\n                                                    <li>");
                        writer.Write(HttpUtility.HtmlEncode(mib));
                        writer.Write("</li>\r\n                                                ");
                    }
                    writer.Write("\r\n                                            </ul>\r\n                                        ");
                } else {
                    writer.Write("\r\n                                            <span>");
                    writer.Write(HttpUtility.HtmlEncode(oid.Mibs[0]));
                    writer.Write("</span>\r\n                                        ");
                }
                writer.Write("\r\n                                    </td>\r\n                                </tr>\r\n                            ");
            }
            writer.Write("\r\n                            <tr>\r\n                                <td></td>\r\n                                <td></td>\r\n                                <td><div style=\"width: 100%\"></div></td>\r\n                            </tr>\r\n                        </table>\r\n                    </div>\r\n                ");
        }

        private void RenderMibSearch(HtmlTextWriter writer) {
            writer.Write("\r\n    <div id=\"totalSearchResultCount\" style=\"display: none;\">");
            writer.Write(ViewModel.MibSearchItemAmount);
            writer.Write("</div>\r\n    ");
            if (!string.IsNullOrEmpty(ViewModel.ImportOidError)) {
                writer.Write("\r\n        <div style=\"max-width: 900px; overflow: auto;\">\r\n            <span>\r\n                <br/>\r\n                ");
                writer.Write(HttpUtility.HtmlEncode(ViewModel.ImportOidError));
                writer.Write("\r\n            </span>\r\n        </div>\r\n    ");
                return;
            }
            if (ViewModel.MibNodesUpload != null && ViewModel.MibNodesUpload.Count > 0) {
                Response.Write(new LS.Widgets.WidgetBuilder().RenderDisplayPrintItems(ViewModel.MibNodesUpload, 0));
                writer.Write("\r\n            <br />\r\n        ");
            }
        }
    }
}
