/*
 * Plain settings holder for a preview: root title, template owner and mapping ids, and an export
 * flag, with no logic.
 */
using System;

namespace Selvirio.UI
{
    public class PreviewSetting
    {
        public string RootTitle
        {
            get;
            set;
        }

        public Guid TemplateOwnerId
        {
            get;
            set;
        }

        public Guid TemplateMappingId
        {
            get;
            set;
        }

        public bool CanExport
        {
            get;
            set;
        }
    }
}
