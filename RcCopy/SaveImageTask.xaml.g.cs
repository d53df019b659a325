#pragma warning disable 1591

namespace Valletra.RCPlugin.Copy {
    
    
    /// <summary>
    /// SaveImageTask
    /// </summary>
    public partial class SaveImageTask : ValletraCentralFx.Framework.RcTaskUI, System.Windows.Markup.IComponentConnector {
        
        
        #line 26 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal Valletra.RCPlugin.Copy.SaveImageTask SaveImageTaskWindow;
        
        #line default
        #line hidden
        
        
        #line 120 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal System.Windows.Controls.Button CommonBtn__Options_;
        
        #line default
        #line hidden
        
        
        #line 186 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal System.Windows.Controls.TextBlock _Step1LabelShadow;
        
        #line default
        #line hidden
        
        
        #line 198 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal System.Windows.Controls.TextBlock _Step1Label;
        
        #line default
        #line hidden
        
        
        #line 211 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal System.Windows.Controls.ComboBox _DriveSelection;
        
        #line default
        #line hidden
        
        
        #line 224 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal System.Windows.Controls.Button _EjectButton;
        
        #line default
        #line hidden
        
        
        #line 262 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal System.Windows.Controls.TextBlock DiscTypeInfoText;
        
        #line default
        #line hidden
        
        
        #line 272 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal System.Windows.Shapes.Rectangle BigArrow;
        
        #line default
        #line hidden
        
        
        #line 284 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal System.Windows.Controls.TextBlock _Step2LabelShadow;
        
        #line default
        #line hidden
        
        
        #line 296 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal System.Windows.Controls.TextBlock _Step2Label;
        
        #line default
        #line hidden
        
        
        #line 309 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal Valletra.WPF.Windows.Controls.PathTextBox _SelectImage;
        
        #line default
        #line hidden
        
        
        #line 325 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal System.Windows.Controls.Button _BrowseForImage;
        
        #line default
        #line hidden
        
        
        #line 345 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
        internal System.Windows.Controls.Button _BurnButton;
        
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
            System.Uri resourceLocater = new System.Uri("/RcCopy;component/saveimagetask.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.SaveImageTaskWindow = ((Valletra.RCPlugin.Copy.SaveImageTask)(target));
            return;
            case 2:
            
            #line 47 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cmdBindingProgressCancel_Executed);
            
            #line default
            #line hidden
            return;
            case 3:
            
            #line 48 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cmdBindingDone_Executed);
            
            #line default
            #line hidden
            return;
            case 4:
            
            #line 50 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cmdBindingErrorExplain_Executed);
            
            #line default
            #line hidden
            return;
            case 5:
            
            #line 51 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cmdBindingErrorOk_Executed);
            
            #line default
            #line hidden
            return;
            case 6:
            
            #line 52 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cmdBindingErrorRetry_Executed);
            
            #line default
            #line hidden
            return;
            case 7:
            
            #line 53 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cmdBindingErrorCancel_Executed);
            
            #line default
            #line hidden
            return;
            case 8:
            
            #line 62 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cmdBindingHelp_Executed);
            
            #line default
            #line hidden
            return;
            case 9:
            
            #line 63 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cmdBindingTutorial_Executed);
            
            #line default
            #line hidden
            return;
            case 10:
            
            #line 64 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cmdBindingActivate_Executed);
            
            #line default
            #line hidden
            return;
            case 11:
            this.CommonBtn__Options_ = ((System.Windows.Controls.Button)(target));
            
            #line 147 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            this.CommonBtn__Options_.Click += new System.Windows.RoutedEventHandler(this._SaveImageOptionsButton_Click);
            
            #line default
            #line hidden
            return;
            case 12:
            this._Step1LabelShadow = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 13:
            this._Step1Label = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 14:
            this._DriveSelection = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 15:
            this._EjectButton = ((System.Windows.Controls.Button)(target));
            
            #line 231 "..\..\..\..\Task_BurnImageToDisc\SaveImageTask.xaml"
            this._EjectButton.Click += new System.Windows.RoutedEventHandler(this.EjectButton_Click);
            
            #line default
            #line hidden
            return;
            case 16:
            this.DiscTypeInfoText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 17:
            this.BigArrow = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 18:
            this._Step2LabelShadow = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 19:
            this._Step2Label = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 20:
            this._SelectImage = ((Valletra.WPF.Windows.Controls.PathTextBox)(target));
            return;
            case 21:
            this._BrowseForImage = ((System.Windows.Controls.Button)(target));
            return;
            case 22:
            this._BurnButton = ((System.Windows.Controls.Button)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
