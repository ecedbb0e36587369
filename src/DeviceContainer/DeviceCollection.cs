using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Management;
using Microsoft.Win32.SafeHandles;
using DeviceContainer;
using System.IO;
using System.Windows.Forms;

namespace DeviceContainer
{
    /// <summary>
    /// Enumerates every present device exposing one interface class and records, for each, its
    /// path, registry properties and the ID of an ancestor chosen by the parent level.
    /// </summary>
    public class DeviceCollection
    {
        private List<Device> _devicesList;
        private Guid _guid;
        private DeviceAccess.ParentLevel _parentLevel;
        private IntPtr _deviceInfoSet;

        //----------------------------------------------------------------------------------------------
        // Collection of devices with an identical Device Setup Class GUID and parent level.
        public DeviceCollection(Guid ClassGuid, DeviceAccess.ParentLevel ParentLevel)
        {
            //------------------------------------------------------------------------------------------
            // Create an object that hold the value of the GUID associated with the device and the level in
            // the device hierarchy as determined by a end point device perspective at the desired level.  An
            // example follows with inheritance from a device branch in the Windows Device Manager.
            /*
            Linksys USB2KG Wireless-G Travel Router
              USB Composite Device
                USB Input Device                       // Child
                  USB Human Interface Device           // Child
                    HID-compliant tilt-wheel mouse     // Grandchild
              USB Serial Converter                     // Child
                Prolific USB-to-Serial                 // Grandchild
                  Prolific USB-to-Serial Comm Port (COM3) // Great-grandchild
              USB Serial Converter                        // Child
                Prolific USB-to-Serial                    // Grandchild
                 Prolific USB-to-Serial Comm Port (COM4)    // Great-grandchild
         */

            _guid = ClassGuid;
            _parentLevel = ParentLevel;

            _devicesList = new List<Device>();


            int requiredSize = 0;
            IntPtr detailDataBuffer = IntPtr.Zero;
            bool finished = false;
            int MemberIndex = 0;
            DeviceAccess.SP_DEVICE_INTERFACE_DATA dia = new DeviceAccess.SP_DEVICE_INTERFACE_DATA();

            try
            {
                // Returns a list of all present devices exposing the interface
                // class identified by the globally unique ID.
                _deviceInfoSet = DeviceAccess.SetupDiGetClassDevs(ref _guid, IntPtr.Zero, IntPtr.Zero,
                    DeviceAccess.DIGCF.DIGCF_PRESENT | DeviceAccess.DIGCF.DIGCF_DEVICEINTERFACE);

                MemberIndex = 0;

                // The cbSize element of the dia structure must be set to
                // the structure's size in bytes.
                // The size is 28 bytes for 32-bit code and 32 bytes for 64-bit code.
                dia.cbSize = Marshal.SizeOf(dia);

                // Indexes are tried from zero upward until enumeration fails, which ends the loop;
                // a failed detail call skips that device but still advances the index.
                do
                {
                    bool MySuccessB = DeviceAccess.SetupDiEnumDeviceInterfaces
                    (
                        _deviceInfoSet,
                        IntPtr.Zero, // Enumerator, use NULL
                        ref _guid,
                        MemberIndex, // Index
                        out dia
                    ); // Pointer to the caller-allocated SP_DEVICE_INTERFACE_DATA structure that receives the requested device interface information element.

                    //-------------------------------------------------------------------------------------
                    // The data structure received by a call to SetupDiEnumDeviceInterfaces indirectly
                    // contains the path to the device thereby providing the unique handle to the device.
                    if (MySuccessB == false) // No device interface was returned
                    {
                        finished = true;
                        
                    }
                    else // A device interface was found
                    {
                        // Call SetupDiGetDeviceInterfaceDetail twice.
                        // First call returns the required storage (buffer) size in RequiredSize. 
                        // The second call returns a pointer diDetailData to a 
                        // SP_DEVICE_INTERFACE_DETAIL_DATA structure containing the device's 
                        // pathname. RequiredSize is the requiredSize value that was
                        // returned from the first call to SetupDiGetDeviceInterfaceDetail.

                        //-------------------------------------------------------------
                        // First call of SetupDiGetDeviceInterfaceDetail returns
                        // required buffer size.
                        DeviceAccess.SP_DEVINFO_DATA devinfo;
                        devinfo = new DeviceAccess.SP_DEVINFO_DATA();
                        devinfo.cbSize = (uint)Marshal.SizeOf(devinfo);

                        // A zero-length buffer is passed only to learn the needed size; failure
                        // with insufficient buffer is expected, any other error is thrown.
                        MySuccessB = DeviceAccess.SetupDiGetDeviceInterfaceDetail
                        (
                            _deviceInfoSet,
                            ref dia, // deviceInterfaceData
                            IntPtr.Zero, // userbuffer
                            0, // size of userbuffer = 0
                            out requiredSize, // size we need
                            out devinfo
                        );

                        // The function returns an error code of ERROR_INSUFFICIENT_BUFFER because RequiredSize
                        // exceeds the buffer size.
                        if (MySuccessB == false) {

                            int MyError = Marshal.GetLastWin32Error();
                            if (MyError != DeviceAccess.ERROR_INSUFFICIENT_BUFFER)
                                throw new Win32Exception(MyError);
                        }

                        //-------------------------------------------------------------
                        // Second call of SetupDiGetDeviceInterfaceDetail returns the path.
                        detailDataBuffer = Marshal.AllocHGlobal(requiredSize);

                        // Store the structure's size
                        Marshal.WriteInt32
                        (
                            detailDataBuffer,
                            // The size is 4/5 bytes for 32-bit code and probably 8 bytes for 64-bit code
                            (IntPtr.Size == 4) ? (4 + Marshal.SystemDefaultCharSize) : 8
                        );

                        // Retrieve the information from Plug and Play.
                        devinfo = new DeviceAccess.SP_DEVINFO_DATA();
                        devinfo.cbSize = (uint)Marshal.SizeOf(devinfo);
                        MySuccessB = DeviceAccess.SetupDiGetDeviceInterfaceDetail
                        (
                            _deviceInfoSet, // DeviceInformationSet
                            ref dia,        // deviceInterfaceData
                            detailDataBuffer, // Lets us get the path from it by
                            requiredSize, // windows API calls
                            out requiredSize, //
                            out devinfo
                        );

                        if (MySuccessB)
                        {
                            // Find the path name in the detail data structure
                            IntPtr pDevicePath = new IntPtr(detailDataBuffer.ToInt64() + 4);

                            Device D1 = new Device();
                            
                            // Path
                            D1._path = Marshal.PtrToStringAuto(pDevicePath);


                            uint parentDevInst;
                            uint grandparentDevInst;
                            uint ancestorDevInst = 0;
                            // Walks up the device tree the requested number of levels; for
                            // NoParent the device itself is used, and ancestorDevInst stays zero only
                            // if the level matches no case.
                            switch (_parentLevel)
                            {
                                case DeviceAccess.ParentLevel.NoParent:
                                    ancestorDevInst = devinfo.DevInst;
                                    break;

                                case DeviceAccess.ParentLevel.Parent:
                                    DeviceAccess.CM_Get_Parent(out ancestorDevInst, devinfo.DevInst, 0);
                                    break;

                                case DeviceAccess.ParentLevel.Grandparent:
                                    DeviceAccess.CM_Get_Parent(out parentDevInst, devinfo.DevInst, 0);
                                    DeviceAccess.CM_Get_Parent(out ancestorDevInst, parentDevInst, 0);
                                    break;

                                case DeviceAccess.ParentLevel.GreatGrandparent:
                                    DeviceAccess.CM_Get_Parent(out parentDevInst, devinfo.DevInst, 0);
                                    DeviceAccess.CM_Get_Parent(out grandparentDevInst, parentDevInst, 0);
                                    DeviceAccess.CM_Get_Parent(out ancestorDevInst, grandparentDevInst, 0);
                                    break;
                            }

                            // FriendlyPath
                            uint padSize = 4096;
                            IntPtr deviceIDptr = Marshal.AllocHGlobal((int)padSize);                            
                            DeviceAccess.CM_Get_Device_ID(devinfo.DevInst, deviceIDptr, padSize, 0);
                            D1._friendlyPath = Marshal.PtrToStringAuto(deviceIDptr);

                            // ParentPath                            
                            DeviceAccess.CM_Get_Device_ID(ancestorDevInst, deviceIDptr, padSize, 0);
                            D1._parentPath = Marshal.PtrToStringAuto(deviceIDptr);
                            Marshal.FreeHGlobal(deviceIDptr);

                            // Properties that cannot be read come back as null, since null is
                            // passed as the default.
                            D1._class = GetProperty(devinfo, (int)DeviceAccess.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_CLASS, null);
                            D1._friendlyName = GetProperty(devinfo, (int)DeviceAccess.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_FRIENDLYNAME, null);
                            D1._description = GetProperty(devinfo, (int)DeviceAccess.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_DEVICEDESC, null);
                            D1._driverKey = GetProperty(devinfo, (int)DeviceAccess.SetupDiGetDeviceRegistryPropertyEnum.SPDRP_DRIVER, null);
                            D1._classGuid = _guid.ToString();

                            _devicesList.Add(D1);

                        }
                        Marshal.FreeHGlobal(detailDataBuffer);

                    }
                    // Advanced after every attempt so a failed enumeration is never retried at the
                    // same index.
                    MemberIndex = MemberIndex + 1;

                }
                while (finished == false);
                
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        //------------------------------------------------------------------------------------------
        // Detailed partial device data retrieval operation.
        internal string GetProperty(DeviceAccess.SP_DEVINFO_DATA devData, int property, string defaultValue)
        {
            int type;
            int size = 1024;
            IntPtr buffer = Marshal.AllocHGlobal(size);
            if (!DeviceAccess.SetupDiGetDeviceRegistryProperty(_deviceInfoSet, ref devData, property, out type, buffer, size, out size))
            {
                Marshal.FreeHGlobal(buffer);
                return defaultValue;
            }
            string str = Marshal.PtrToStringAuto(buffer);
            Marshal.FreeHGlobal(buffer);
            return str;
        }

        //-----------------------------------------------------------------------------
        // Basic result of a device path search operation.
        public List<Device> Devices
        {
            get { return _devicesList; }
        }

    }
}
