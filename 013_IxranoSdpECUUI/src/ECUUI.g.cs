#pragma warning disable 1591

namespace Ixrano.Sdp.ECU.UI {
    
    
    /// <summary>
    /// showDTCs
    /// </summary>
    public partial class showDTCs : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged, System.Windows.Markup.IComponentConnector {
        
        
        #line 23 "showDTCs.xaml"
        internal Ixrano.Sdp.ECU.UI.showDTCs _showDTCs;

        #line 79 "showDTCs.xaml"
        internal System.Windows.Controls.Button moreInfo;

        #line 80 "showDTCs.xaml"
        internal System.Windows.Controls.Button supervisionDTC;

        #line 87 "showDTCs.xaml"
        internal System.Windows.Controls.CheckBox showUtcTimeStamp;

        #line default
        #line hidden
        
        
        #line 91 "showDTCs.xaml"
        internal System.Windows.Controls.CheckBox showSecondary;

        #line default
        #line hidden
        
        
        #line 92 "showDTCs.xaml"
        internal System.Windows.Controls.CheckBox showInActive;

        #line default
        #line hidden
        
        
        #line 102 "showDTCs.xaml"
        internal System.Windows.Controls.ListView _listView;

        #line default
        #line hidden
        
        
        #line 108 "showDTCs.xaml"
        internal System.Windows.Controls.ContextMenu _listViewContextMenu;

        #line default
        #line hidden
        
        
        #line 110 "showDTCs.xaml"
        internal System.Windows.Controls.MenuItem _navigationMenuCircuit;

        #line default
        #line hidden
        
        
        #line 129 "showDTCs.xaml"
        internal System.Windows.Controls.FlowDocumentScrollViewer _webBrowser;

        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/ECUUI;component/showdtcs.xaml", System.UriKind.Relative);
            
            #line 1 "showDTCs.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this._showDTCs = ((Ixrano.Sdp.ECU.UI.showDTCs)(target));

            #line 24 "showDTCs.xaml"
            this._showDTCs.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.GridViewColumnHeaderClickedHandler));

            #line default
            #line hidden
            return;
            case 2:
            this.moreInfo = ((System.Windows.Controls.Button)(target));

            #line 79 "showDTCs.xaml"
            this.moreInfo.Click += new System.Windows.RoutedEventHandler(this.moreInfo_Click);

            #line default
            #line hidden
            return;
            case 3:
            this.supervisionDTC = ((System.Windows.Controls.Button)(target));

            #line 80 "showDTCs.xaml"
            this.supervisionDTC.Click += new System.Windows.RoutedEventHandler(this.supervisionDTC_Click);

            #line default
            #line hidden
            return;
            case 4:
            this.showUtcTimeStamp = ((System.Windows.Controls.CheckBox)(target));

            #line 87 "showDTCs.xaml"
            this.showUtcTimeStamp.Click += new System.Windows.RoutedEventHandler(this.UpdateListViewFilter);

            #line default
            #line hidden
            return;
            case 5:
            this.showSecondary = ((System.Windows.Controls.CheckBox)(target));

            #line 91 "showDTCs.xaml"
            this.showSecondary.Click += new System.Windows.RoutedEventHandler(this.UpdateListViewFilter);

            #line default
            #line hidden
            return;
            case 6:
            this.showInActive = ((System.Windows.Controls.CheckBox)(target));

            #line 92 "showDTCs.xaml"
            this.showInActive.Click += new System.Windows.RoutedEventHandler(this.UpdateListViewFilter);

            #line default
            #line hidden
            return;
            case 7:
            this._listView = ((System.Windows.Controls.ListView)(target));

            #line 102 "showDTCs.xaml"
            this._listView.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnListViewSelectionChanged);

            #line default
            #line hidden

            #line 103 "showDTCs.xaml"
            this._listView.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.ListView_MouseRightButtonUp);

            #line default
            #line hidden
            return;
            case 8:
            this._listViewContextMenu = ((System.Windows.Controls.ContextMenu)(target));
            return;
            case 9:
            this._navigationMenuCircuit = ((System.Windows.Controls.MenuItem)(target));

            #line 110 "showDTCs.xaml"
            this._navigationMenuCircuit.Click += new System.Windows.RoutedEventHandler(this.NavigationMenuCiruit_Click);

            #line default
            #line hidden
            return;
            case 10:
            this._webBrowser = ((System.Windows.Controls.FlowDocumentScrollViewer)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
