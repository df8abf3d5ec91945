/*
 * Holds the parsed contents of a license: scalar settings, the allowed program types, the allowed
 * model items, and a map from LicenseType to a LicenseGroup of name/value items. The collection
 * fields are read-only and exposed only through getters, so filling them means adding to the
 * existing list or dictionary in place, which is how MachineInfo.ReadLicense fills them, partly
 * through reflection.
 */
using System;
using System.Collections.Generic;
using Furious.Authentication;

namespace Furious.Authorize
{
    [Serializable]
    public sealed class License
    {
        /// <summary>
        /// Keyed by the group's own LicenseType, so each type appears at most once; Dictionary.Add
        /// throws on a second group of the same type.
        /// </summary>
        private readonly Dictionary<LicenseType, LicenseGroup> groups = new Dictionary<LicenseType, LicenseGroup>();
        private readonly List<ClientProgramType> validLincenseTypes = new List<ClientProgramType>();
        private readonly List<LicenseItem> allowModel = new List<LicenseItem>();

        public List<LicenseItem> AllowModel
        {
            get { return allowModel; }
        }

        public string ErpType { get; set; }

        public string Memo { get; set; }

        public LicenseType LicenseFlags { get; set; }

        public DateTime CreateTime { get; set; }

        /// <summary>
        /// IsTrial and NoLicense have internal setters, so code outside this assembly can only read
        /// them.
        /// </summary>
        public bool IsTrial { get; internal set; }

        public bool NoLicense { get; internal set; }

        public Dictionary<LicenseType, LicenseGroup> Groups
        {
            get { return groups; }
        }

        public List<ClientProgramType> ValidProgramTypes
        {
            get { return validLincenseTypes; }
        }

        /// <summary>
        /// Scalars are copied, and ValidProgramTypes and AllowModel get new lists holding the same
        /// elements, so AllowModel's LicenseItem objects are shared with the source; every group
        /// and each of its items is rebuilt as a new object, so group edits on the copy do not
        /// reach the original.
        /// </summary>
        public License Clone()
        {
            License license = new License();
            license.ErpType = ErpType;
            license.Memo = Memo;
            license.LicenseFlags = LicenseFlags;
            license.CreateTime = CreateTime;
            license.IsTrial = IsTrial;
            license.NoLicense = NoLicense;
            license.ValidProgramTypes.AddRange(ValidProgramTypes);
            license.AllowModel.AddRange(AllowModel);

            foreach (KeyValuePair<LicenseType, LicenseGroup> pair in groups)
            {
                LicenseGroup group = new LicenseGroup() { LicenseType = pair.Key };
                foreach (LicenseItem value in pair.Value.Items)
                {
                    LicenseItem item = new LicenseItem()
                                           {
                                               Name = value.Name,
                                               Value = value.Value
                                           };
                    group.Items.Add(item);
                }
                license.Groups.Add(pair.Key, group);
            }
            return license;
        }
    }

    [Serializable]
    public class LicenseGroup
    {
        private readonly List<LicenseItem> items = new List<LicenseItem>();

        public LicenseType LicenseType { get; set; }

        public List<LicenseItem> Items
        {
            get { return items; }
        }
    }

    [Serializable]
    public class LicenseItem
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
