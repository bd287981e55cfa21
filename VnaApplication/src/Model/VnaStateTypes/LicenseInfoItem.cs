/*
 * One license entry with every field held as a string, copyable through the copy constructor and
 * ordered by ID.
 */
using System;

namespace VnaApplication.Model.VnaStateTypes
{
    public class LicenseInfoItem : IComparable
    {
        public LicenseInfoItem()
        {
        }

        public LicenseInfoItem(LicenseInfoItem other)
        {
            // Copies all twenty properties; strings are immutable, so sharing them still gives an
            // independent copy.
            ActiveFeatures = other.ActiveFeatures;
            ActiveIDs = other.ActiveIDs;
            AppIDs = other.AppIDs;
            CheckedOut = other.CheckedOut;
            CheckedOutDateGMT = other.CheckedOutDateGMT;
            Description = other.Description;
            ECCN = other.ECCN;
            Enter = other.Enter;
            ExpirationDate = other.ExpirationDate;
            ExpirationDateGMT = other.ExpirationDateGMT;
            Feature = other.Feature;
            HostID = other.HostID;
            ID = other.ID;
            Meta = other.Meta;
            Model = other.Model;
            Serial = other.Serial;
            SignatureString = other.SignatureString;
            Type = other.Type;
            Vendor = other.Vendor;
            VerifyString = other.VerifyString;
        }

        public string ActiveFeatures { get; set; }
        public string ActiveIDs { get; set; }
        public string AppIDs { get; set; }
        public string CheckedOut { get; set; }
        public string CheckedOutDateGMT { get; set; }
        public string Description { get; set; }
        public string ECCN { get; set; }
        public string Enter { get; set; }
        public string ExpirationDate { get; set; }
        public string ExpirationDateGMT { get; set; }
        public string Feature { get; set; }
        public string HostID { get; set; }
        public string ID { get; set; }
        public string Meta { get; set; }
        public string Model { get; set; }
        public string Serial { get; set; }
        public string SignatureString { get; set; }
        public string Type { get; set; }
        public string Vendor { get; set; }
        public string VerifyString { get; set; }

        public int CompareTo(object obj)
        {
            // Anything that is not a LicenseInfoItem, including null, returns -1.
            var item = obj as LicenseInfoItem;
            if (item == null)
                return -1;

            // Ordering follows ID through string.CompareTo, which is culture-sensitive; IDs "A"
            // and "B" give a negative result.
            return this.ID.CompareTo(item.ID);
        }
    }
}
