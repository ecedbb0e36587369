/*
 * Holds one device interface's path, instance IDs and registry properties; DeviceCollection writes
 * the public fields directly and callers read them through get-only properties.
 */
namespace DeviceContainer
{
    public class Device
    {
        public string _path;

        public string Path
        {
            get { return _path; }
        }

        public string _description;
        public string Description
        {
            get { return _description; }
        }

        public string _class;
        public string Class
        {
            get { return _class; }
        }

        public string _classGuid;
        public string ClassGuid
        {
            get { return _classGuid; }
        }
        

        /// <summary>
        /// Instance ID of the ancestor picked by the collection's ParentLevel, or of the device
        /// itself for NoParent.
        /// </summary>
        public string _parentPath;
        public string ParentPath
        {
            get { return _parentPath; }
        }

        /// <summary>
        /// Null when the registry property read fails.
        /// </summary>
        public string _friendlyName;
        public string FriendlyName
        {
            get { return _friendlyName; }
        }

        /// <summary>
        /// Instance ID of the device itself, with no getter.
        /// </summary>
        public string _friendlyPath;

        public string _driverKey;
        public string DriverKey
        {
            get { return _driverKey; }
        }


        public int _index;

    }
}
