/*
 * Implements IUSBDiscoverApi with members that do nothing. Each command returns at once. The
 * discover callback passed in is never stored or called, and GetConnectedInstrument returns an
 * empty string, so a caller gets no discovery events.
 */
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Design
{
    public class USBDiscoverApiStab : IUSBDiscoverApi
    {
        #region IUSBDiscoverApi Members

        public void ActivateInstrument( string instrumnetSerialId )
        {
        }

        public void ConnectAppToInstrument( string serialNumber )
        {
        }

        public void DeactivateInstrument( string instrumnetSerialId )
        {
        }

        public void DisconnectAppFromInstrument()
        {    
        }

        public void DiscoverInstruments()
        {     
        }

        public string GetConnectedInstrument()
        {
            return "";
        }

        public void RegisterDiscoverCallback( IUSBDiscoverCallBack discoverCB )
        {
        }

        public void UnRegisterCallBack()
        {
        }
        #endregion
    }
}
