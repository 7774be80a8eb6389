/*
 * Shows a list of logged instruction entries and drills into the one the user selects. An entry
 * with child entries opens a new copy of this page showing those children, so nested logs are
 * browsed one level at a time. A photo entry opens the photo log view, and a signature entry opens
 * the signature viewer.
 */
using System;
using System.Collections.Generic;
using Autofac.Core;
using GartaTro.Models;
using GartaTro.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InstructionLogDetailPage : InstructionBasePage
    {
        public InstructionLogDetailPage(List<InstructionDisplayModel> displayList)
        {
            InitializeComponent();
            NavTitleText = Locale.Strings.LogDetailsPage_Title;
            // The list itself is the binding context, so the page's XAML binds straight to it.
            BindingContext = displayList;
            footerNavView.NavHandler = this;
            footerNavView.IsOnlyBack = true;
        }

        async void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem is InstructionDisplayModel navItem)
            {
                // Checks run in order: child entries win over a photo, and a photo wins over a
                // signature. A null child list counts as empty, and an entry with none of the
                // three does nothing.
                if (navItem.listItems?.Count > 0)
                    await Navigator.GoToPageWithParametersAsync<InstructionLogDetailPage>(
                        new List<Parameter> { new Autofac.TypedParameter(typeof(List<InstructionDisplayModel>), navItem.listItems) });
                else if (navItem.PhotoData != null)
                    await Navigator.NavigateToPhotoLogPageAsync(navItem.PhotoData, navItem.FieldName);
                else if (!string.IsNullOrWhiteSpace(navItem.SignatureData))
                    await Navigator.GoToPageWithParametersAsync<SignatureLogViewPage>(
                        new List<Parameter> { new Autofac.TypedParameter(typeof(string), navItem.SignatureData) });
            }
        }
    }
}
