/*
 * Five settable string properties for template paths, save, mode and status, each starting null,
 * with no validation.
 */
using System;

namespace LabelConnector
{
    public class clsTemplateStatus
    {
        public String TemplatePath { get; set; }
        public String TempTemplatePath { get; set; }
        public String TemplateSave { get; set; }
        public String TemplateMode { get; set; }
        public String TemplateStatus { get; set; }
    }
}
