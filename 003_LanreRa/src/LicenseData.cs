/*
 * Holds one license's identifier and its active and consumable flags. These are set once in the
 * constructor and exposed through read-only properties, so an instance cannot change afterward.
 */
namespace LanreRa
{
    public class LicenseData
    {
        private string _id;
        private bool _isconsumable;
        private bool _isactive;

        /// <summary>
        /// Arguments are stored as given, without checks, so a null id comes back unchanged from
        /// ID.
        /// </summary>
        public LicenseData(string id, bool isActive, bool isConsumable)
        {
            _id = id;
            _isactive = isActive;
            _isconsumable = isConsumable;
        }

        public string ID
        {
            get
            {
                return _id;
            }
        }

        public bool IsActive
        {
            get
            {
                return _isactive;
            }
        }

        public bool IsConsumable
        {
            get
            {
                return _isconsumable;
            }
        }
    }
}
