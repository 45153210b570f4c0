namespace Ixrano.Sdp.AccessInternet
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using Ixrano.Sdp.ApplicationFramework;
    using Ixrano.Sdp.LogHandler;
    using System.Net.NetworkInformation;
    using System.Threading;

    /// <summary>
    /// The purpose of this class is to check the internet connection, it is watching if the connection is OK or failed.
    /// </summary>
    public class CheckInternet
    {
        #region CONSTANT
        private static readonly object _syncRoot = new object();

        /// <summary>
        /// IP addres
        /// </summary>
        private static string _ipAddress = string.Empty;       
        #endregion

        #region Private member
        /// <summary>
        /// internet connection
        /// </summary>
        private bool? _hasInternetConnection;

        /// <summary>
        /// Instance of this class
        /// </summary>
        private static CheckInternet _instance;

        /// <summary>
        /// Thread of CheckInternet
        /// </summary>
        private Thread _checkInternetSupervisor;

        /// <summary>
        /// Event Handler of Internet Connection
        /// </summary>
        private InternetConnectionEventHandler _internetConnectionStatusChangedEvent;
        private bool _continueReading = true;
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the CheckInternet class.
        /// </summary>
        private CheckInternet()
        {
            // Supervision starts before the address lookup, so the first poll can run while
            // IPAddress is still empty.
            this.StartSupervision();
            IPAddress[] ipAddresses = Dns.GetHostAddresses(Dns.GetHostName());
            if (ipAddresses.Length > 0)
            {
                // Only the first address returned is kept; if none is returned, the address stays
                // as it was.
                _ipAddress = ipAddresses[0].ToString();
            }
            Log.WriteInfoLogEvent("Current IP Adress: " + _ipAddress);
        }
        #endregion
#region Destructor
/// <summary>
/// Finalizes an instance of the CheckInternet class.
/// </summary>
~CheckInternet() 
{          
    // The loop stops at its next check of the flag, after the current sleep.
    _continueReading = false;
}    
#endregion

#region Events

    /// <summary>
    /// Active when internet connection status is changed
    /// </summary>
    public event InternetConnectionEventHandler InternetConnectionStatusChangedEvent
    {
        // Synchronized locks the instance, so concurrent add and remove calls cannot lose a
        // handler.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            this._internetConnectionStatusChangedEvent = (InternetConnectionEventHandler)System.Delegate.Combine(this._internetConnectionStatusChangedEvent, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            this._internetConnectionStatusChangedEvent = (InternetConnectionEventHandler)System.Delegate.Remove(this._internetConnectionStatusChangedEvent, value);
        }
    }
    #endregion

    #region Property

    /// <summary>
    /// Gets Instance of CheckInternet
    /// </summary>
    public static CheckInternet Instance
    {
        get
        {
            if (_instance == null)
            {
                // Creating the instance also starts the supervision thread.
                _instance = new CheckInternet();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Gets a value indicating whether internet connection is OK or failed.
    /// </summary>
    public static bool HasInternetConnection
    {
        get
        {
            lock (_syncRoot) 
            {
                // A fresh check runs on every call, so this can take as long as a DNS lookup.
                return CheckInternet.IsConnectedToInternet();
            }
        }
    }

    /// <summary>
    /// Gets IPAddress
    /// </summary>
    public static string IPAddress
    {
        get { return CheckInternet._ipAddress; }
    }

    /// <summary>
    /// Gets the network interfaces on the local machine.
    /// </summary>
    public static NetworkInterface[] NetWorkInterfaces
    {
        get
        {   
            return NetworkInterface.GetAllNetworkInterfaces();
        }
    }
    #endregion
       
    /// <summary>
    /// Start Internet connection supervising
    /// </summary>
    private void StartSupervision()
    {
        this._checkInternetSupervisor = new Thread(this.InternetSupervision);
        _checkInternetSupervisor.Name = "CheckInternet";
        // A background thread does not keep the process alive at shutdown.
        _checkInternetSupervisor.IsBackground = true;
        this._checkInternetSupervisor.Start();
    }

    /// <summary>
    /// Internet connection supervises
    /// </summary>
    /// <param name="stateObject">The parameters that can be passed into the method. This can be null.</param>
    private void InternetSupervision(object stateObject)
    {
        while (_continueReading)
        {          
            // This lock is shared with HasInternetConnection, and handlers run while it is held,
            // so an on-demand check from another thread waits for the poll and any slow handler.
            lock (_syncRoot)
            {
                var newHasInternetValue = IsConnectedToInternet();
                // The null check makes the first pass always notify and log, so subscribers learn
                // the initial state once the thread has run one check.
                if (this._hasInternetConnection != newHasInternetValue || this._hasInternetConnection == null)
                {
                    this._hasInternetConnection = newHasInternetValue;
                    InternetConnectionEventArgs e = null ;
                    if (this._internetConnectionStatusChangedEvent != null)
                    {
                        e=new InternetConnectionEventArgs();
                        e.NewValue = newHasInternetValue;
                         // Only two states exist, so the old value is taken as the opposite of the
                         // new one, including on that first report.
                         e.OldValue=!newHasInternetValue; 
                        this._internetConnectionStatusChangedEvent(this, e);
                    }

                    try
                    {
                        Log.WriteDeveloperLogEvent("Internet status changed from " + !newHasInternetValue + " to " + newHasInternetValue);
                    }
                    catch (AccessViolationException)
                    {
                    }
                }
            }

            // The wait is outside the lock, so on-demand checks are not held up for the full 3000
            // ms.
            Thread.Sleep(3000);
        }
    }
    #region static method

    /// <summary>
    /// Check internet connection
    /// </summary>
    /// <returns>bool result</returns>
    private static bool IsConnectedToInternet()
    {
        bool result = false;
        try
        {
            // The DNS lookup is skipped when no interface is up; any exception from it counts as
            // no connection.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                System.Net.Dns.GetHostEntry(StatusHost);
                result = true;
            }
        }
        catch (System.Exception)
        {
            Log.WriteInfoLogEvent("Could not reach " + StatusHost);
        }

        return result;
    }

    /// <summary>
    /// The host whose name lookup tells that the internet is reached: the "InternetStatusHost"
    /// setting, else status.vendor.example.
    /// </summary>
    private static string StatusHost
    {
        get
        {
            string host = PropertiesHandler.CurrentSdp3ApplicationConfig.Setting("InternetStatusHost");
            return host.Length == 0 ? "status.vendor.example" : host;
        }
    }
    #endregion

    /// <summary>
    /// Event handler for Internet Connection
    /// </summary>
    public delegate void InternetConnectionEventHandler(object sender, InternetConnectionEventArgs arg);
}
}
