/*
 * Shows the fingerprint details carried by AdjustECU.FingerPrintEvent in four text boxes.
 * Initialize subscribes the handler and ViewClosing unsubscribes it, so the control reacts to the
 * event only between those two calls. Null event arguments clear the boxes.
 */
namespace Ixrano.Sdp.ECU.UI
{
    #region using...

    using System.Windows.Controls;
    using Ixrano.Sdp.EventBroker;
    using Ixrano.Sdp.UserFramework;
    using UserFingerPrint = Ixrano.Sdp.ECU.User.FingerPrint;

    #endregion

    /// <summary>
    /// Interaction logic for FingerPrint.xaml
    /// </summary>
    public partial class FingerPrint : UserControl, IView
    {
        #region [Constructor]

        public FingerPrint()
        {
            InitializeComponent();
        }

        #endregion
        
        #region [Methods]
        public void Initialize(IModelWrapper wrapper)
        {
            // Subscription happens here rather than in the constructor, so events raised before
            // Initialize are not shown.
            AdjustECU.FingerPrintEvent += new System.EventHandler<GenericEventArgs<UserFingerPrint>>(AdjustECU_FingerPrintEvent);
        }

        void AdjustECU_FingerPrintEvent(object sender, GenericEventArgs<UserFingerPrint> e)
        {
            // Null arguments clear every box, whereas non-null arguments carrying a null Value
            // leave the previous text in place.
            if (e == null)
            {
                _usbKey.Text = string.Empty;
                _appId.Text = string.Empty;
                _appVersion.Text = string.Empty;
                _accessDate.Text = string.Empty;
                return;

            }
            UserFingerPrint f = e.Value;
            if (f != null)
            {
                _usbKey.Text = f.UsbKey;
                _appId.Text = f.AppId;
                _appVersion.Text = f.AppVersion;
                _accessDate.Text = f.AccessDate;
            }
        }
        #endregion


        #region IView Members

        public void ModelLoaded()
        {
        }

        public void ViewClosing()
        {
            // Delegate removal matches by target and method, so this new delegate detaches the one
            // added in Initialize.
            AdjustECU.FingerPrintEvent -= new System.EventHandler<GenericEventArgs<UserFingerPrint>>(AdjustECU_FingerPrintEvent);
        }

        #endregion
    }
}
