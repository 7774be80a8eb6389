/*
 * Builds the refrigeration cabinet screen by binding the injected view model, filling the tab
 * strip with two localized tabs, and making the page the footer's navigation handler.
 */
using System.Collections.Generic;
using GartaTro.Converters;
using GartaTro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RefrigerationCabinetPage : InstructionBasePage
	{
        private readonly RefrigerationCabinetViewModel viewModel;
		
		public RefrigerationCabinetPage(RefrigerationCabinetViewModel viewModel)
		{
			// This must run first, because it creates mTabLayout and footerNavView from the XAML.
			InitializeComponent();
            this.viewModel = viewModel;
            BindingContext = viewModel;

            List<Tab> tabsData = new List<Tab>
			{
				new Tab {Text = Locale.Strings.Global_Cabinets},
				new Tab {Text = Locale.Strings.Global_Alarms}
			};

			// The order of the list sets the tab order: Cabinets first, then Alarms.
			mTabLayout.Tabs = new System.Collections.ObjectModel.ObservableCollection<Tab>(tabsData);
            footerNavView.NavHandler = this;
		}
	}
}
