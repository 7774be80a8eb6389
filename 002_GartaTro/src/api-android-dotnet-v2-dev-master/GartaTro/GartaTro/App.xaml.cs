using Autofac;
using GartaTro.API;
using GartaTro.Auth;
using GartaTro.BackgroundJobs;
using GartaTro.DataAccess;
using GartaTro.Services;
using IdentityModel.OidcClient.Browser;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GartaTro.Core;
using GartaTro.ViewModels;
using GartaTro.Models;
using GartaTro.DataAccess.DTO;
using GartaTro.Logger;
using GartaTro.Modules;
using GartaTro.Cache;
using MonkeyCache.LiteDB;
using MonkeyCache;
using System.Net.Http;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }
    }
}
