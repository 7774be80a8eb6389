/*
 * Moves the app between pages, mostly through static members that resolve pages and view models
 * from App.DiContainer and push them with the INavigatorService. The central path is
 * GoToNextInstructionAsync: it records the node's instruction in the shared ContextHolder and
 * picks a page by instruction type. For Loop, If and Traceability nodes it shows no page and
 * recurses into a child node instead. If nodes are decided by IsOverallConditionValid, which reads
 * logged values of other instructions by reflection, normalises them with GetCorrectType and
 * compares them in IsObjectValidForTypes. Login, sync and the flyout shell are reached by
 * replacing Application.Current.MainPage on the main thread.
 */
using Autofac;
using Autofac.Core;
using NLog;
using GartaTro.API;
using GartaTro.Auth;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Models;
using GartaTro.Modules;
using GartaTro.Views;
using GartaTro.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GartaTro.Services
{
    public class Navigator
    {
        /// <summary>
        /// Resolved from the container on every access rather than cached, so each call uses
        /// whatever INavigatorService the container supplies at that moment.
        /// </summary>
        public static INavigatorService NavigatorService => App.DiContainer.Resolve<INavigatorService>();

        /// <summary>
        /// Subscribes this instance to TokenRefresher's login-required message. The handler goes
        /// through GoToLogin, which does nothing once LoginPage is already the main page, so
        /// repeated messages do not stack login pages.
        /// </summary>
        public void RegisterMessageHandlers(IMessagingCenter messagingCenter)
        {
            messagingCenter.Subscribe<TokenRefresher>(this, GlobalConstants.MessagingCenterMessageKeys.LoginRequired, async thread =>
            {
                Navigator.GoToLogin();
                // GoToLogin is synchronous; the yield only gives the async handler something to
                // await.
                await Task.Yield();
            });
        }

        /// <summary>
        /// Shows the page for one instruction tree node. The node itself must not be null. A node
        /// without InstructionData is ignored. The instruction is stored in ContextHolder before
        /// dispatch, so each recursive call replaces it with the child's instruction.
        /// </summary>
        public static async Task GoToNextInstructionAsync(InstructionTreeNode node)
        {
            if (node.InstructionData == null)
            {
                return;
            }
            var context = App.DiContainer.Resolve<ContextHolder>();
            context.CurrentInstruction = node.InstructionData;

            // The stored integer type is mapped to the enum. Any value without a case below
            // reaches default and pushes nothing.
            var type = node.InstructionData.InstructionTypeID.ToEnum<InstructionTypeID>();
            InstructionBasePage nextPage;
            switch (type)
            {
                // Three list types share SearchListPage. Only the CurrentInstruction assigned
                // after the switch differs between them.
                case InstructionTypeID.DeliveryType:
                    nextPage = App.DiContainer.Resolve<SearchListPage>();
                    break;
                case InstructionTypeID.SupplierList:
                    nextPage = App.DiContainer.Resolve<SearchListPage>();
                    break;
                case InstructionTypeID.ProductList:
                    nextPage = App.DiContainer.Resolve<SearchListPage>();
                    break;
                case InstructionTypeID.EntryField:
                    nextPage = App.DiContainer.Resolve<InputPage>();
                    break;
                case InstructionTypeID.Temperature:
                    nextPage = App.DiContainer.Resolve<TempraturePage>();
                    break;
                case InstructionTypeID.YesNoList:
                    nextPage = App.DiContainer.Resolve<YesNoListViewPage>();
                    break;
                case InstructionTypeID.DateTime:
                    nextPage = App.DiContainer.Resolve<DateTimePage>();
                    break;
                case InstructionTypeID.CorrectiveActionList:
                    nextPage = App.DiContainer.Resolve<CorrectiveActionListPage>();
                    break;
                case InstructionTypeID.NormalList:
                    // NormalListPage is constructed directly around a container-resolved view
                    // model instead of being resolved itself.
                    var vm = App.DiContainer.Resolve<CustomListViewModel>();
                    nextPage = new NormalListPage(vm);
                    break;
                case InstructionTypeID.Signature:
                    nextPage = App.DiContainer.Resolve<SignaturePage>();
                    break;
                // A loop has no page of its own. Its name is copied into its log, then navigation
                // continues with the loop's child node.
                case InstructionTypeID.Loop:
                    nextPage = null;
                    node.InstructionData.InstructionLog.InstructionName =
                        node.InstructionData.InstructionName;
                    await GoToNextInstructionAsync(node.LoopChildNode);
                    break;

                case InstructionTypeID.If:
                    // An If node has no page. The combined result of its conditions picks the true
                    // or false branch.
                    var childNode = IsOverallConditionValid(node)
                        ? node.TrueChildNode
                        : node.FalseChildNode;

                    // With no branch for that result, navigation continues at the node
                    // GetNearestRightNode returns.
                    if (childNode == null)
                    {
                        // Condition was not satisfied for if and there is no else
                        childNode = node.GetNearestRightNode(node);

                        // Nothing follows in the tree, so the module has ended and the generic end
                        // page is shown instead.
                        if (childNode == null)
                        {
                            // No true/false and condition failed.
                            nextPage = null;
                            await NavigateToGenericPageAsync(node, context.CurrentModule);
                            return;
                        }
                    }
                    
                    // Condition was satisfied/no-false, go to that chain
                    await GoToNextInstructionAsync(childNode);
                    nextPage = null;
                    break;

                case InstructionTypeID.TraceabilityStatus:
                    // Reuses NormalListPage, here driven by the traceability status view model.
                    nextPage = new NormalListPage(App.DiContainer.Resolve<TraceabilityStatusViewModel>());                                                                      
                    break;

                case InstructionTypeID.Traceability:
                    // Like Loop and If, this node only forwards to its child.
                    await GoToNextInstructionAsync(node.TraceabilityChildNode);
                    nextPage = null;
                    break;

                case InstructionTypeID.NewExistingProduct:
                    nextPage = App.DiContainer.Resolve<TraceabilityPage>();
                    break;
                
                case InstructionTypeID.Timer:
                    nextPage = App.DiContainer.Resolve<TimerPage>();
                    break;

                case InstructionTypeID.Information:
                    // The instruction text is passed as the view model's string constructor
                    // argument.
                    var viewModel = GetViewModel<InformationViewModel>(new List<Parameter>(){new TypedParameter(typeof(string), node.InstructionData.Text)});
                    nextPage = new InformationPage(viewModel);
                    break;

                case InstructionTypeID.Photo:
                    nextPage = App.DiContainer.Resolve<PhotoInstructionPage>();
                    break;

                // Unmapped types push nothing, leaving the user on the current page.
                default:
                    // last instruction
                    nextPage = null;
                    break;
            }

            //Navigate to next instruction page
            if (nextPage != null)
            {
                // The page is given the node, instruction and module it represents, plus the
                // module name as its title.
                nextPage.CurrentInstruction = node.InstructionData;
                nextPage.CurrentModule = context.CurrentModule;
                nextPage.CurrentNode = node;

                nextPage.HeaderText = node.InstructionData?.Message;
                // Help is offered only when HelpText contains non-whitespace characters.
                nextPage.HelpIsVisible = !string.IsNullOrWhiteSpace(node.InstructionData?.HelpText);

                nextPage.NavTitleText = context.CurrentModule?.ModuleName;

                // The push is posted to the UI thread and not awaited, so this method's Task can
                // finish before the page is on the stack.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    nextPage.UpdateFooterHasNext();
                    await NavigatorService.PushPageAsync(nextPage, animate: true);
                });
            }
        }

        /// <summary>
        /// The page is pushed first and the images are handed to its view model only after the push
        /// completes.
        /// </summary>
        public static async Task NavigateToPhotoLogPageAsync(List<string> photoData, string title)
        {
            var viewModel = App.DiContainer.Resolve<PhotoLogViewModel>();
            var logPage = new PhotoLogPage(viewModel){ NavTitleText = title };

            await NavigatorService.PushPageAsync(logPage, animate: true);
            viewModel.GetAllImages(photoData);
        }

        /// <summary>
        /// End-of-module page: an InformationPage showing the localized module-end message and
        /// carrying the final node and module.
        /// </summary>
        public static async Task NavigateToGenericPageAsync(InstructionTreeNode treeNode, ModuleModel currentModule)
        {
            var informationViewModel =   GetViewModel<InformationViewModel>(new List<Parameter>() 
                                                      {
                                                          new TypedParameter(typeof(string), Locale.Strings.GenericFinishPage_ModuleEndMessage)
                                                      });
            var endPage = new InformationPage(informationViewModel, treeNode, currentModule);
            await NavigatorService.PushPageAsync(endPage, true);
        }

        public static async Task NavigateToImagePreviewPage(ImageSource imageSource)
        {
            var previewPage = new ImagePreviewPage(imageSource);
            await NavigatorService.PushPageAsync(previewPage, true);
        }

        public static async Task NavigateToGalleryPreviewPage(List<PhotoData> photoDatas,int currentPosition = 0)
        {
            // The list and the start index are typed parameters, matched to the gallery view
            // model's constructor by type. The page is pushed non-modally with animation.
            await GoToPageWithVmAsync<ImageGalleryPage , ImageGalleryViewModel>
                (new List<TypedParameter>()
                {
                    new TypedParameter(typeof(List<PhotoData>), photoDatas),
                    new TypedParameter(typeof(int),currentPosition)

                },false,true); 
        }

        public static async Task GoToPinPage()
        {
            var pinPage = App.DiContainer.Resolve<PinUnlockPage>();
            await NavigatorService.PushPageAsync(pinPage);
        }

        /// <summary>
        /// Pops every modal page without animation, then opens help as a modal page with the
        /// instruction passed as a typed parameter.
        /// </summary>
        public static async Task GoToHelpPage(Instruction currentInstruction)
        {
            while (NavigatorService.Navigation.ModalStack.Count > 0)
            {
                await Navigator.NavigatorService.PopModalPageAsync(false);
            }

            if (Navigator.NavigatorService.Navigation.ModalStack.Count <= 0)
            {
                await GoToPageWithVmAsync<HelpPage, HelpViewModel>
                   (new TypedParameter[] { new TypedParameter(typeof(Instruction), currentInstruction) }, true, true);
            }
        }
        /// <summary>
        /// Does nothing when no modal page is open.
        /// </summary>
        public static async Task DismissModalPageAsync()
        {
            if (NavigatorService.Navigation.ModalStack.Count > 0)
            {
                await NavigatorService.PopModalPageAsync(true);
            }
        }

        public static async Task GoBackAsync()
        {
            await NavigatorService.PopPageAsync();
        }

        public static async Task GoToDashboard(bool animation = true)
        {
            // Returns to the root page of the navigation stack.
            await NavigatorService.PopToRootAsync(animation);
        }

        public static async Task GoToPageAsync<T>(bool isModal = false) where T : Page
        {
            // Resolved from the root container with no parameters.
            var page = App.DiContainer.Resolve<T>();

            if (isModal)
            {
                await NavigatorService.PushModalPageAsync(page);
            }
            else
            {
                await NavigatorService.PushPageAsync(page);
            }
        }

        public static async Task GoToNormalListPageAsync<V>(IEnumerable<Parameter> parameters) where V : BaseInstructionViewModel
        {
            // The parameters go to the view model's constructor. The page is built around it
            // directly.
            var viewModel = App.DiContainer.Resolve<V>(parameters);
            NormalListPage normalListPage = new NormalListPage(viewModel);

            await NavigatorService.PushPageAsync(normalListPage);
        }

        public static async Task GoToNotificationRemarkPage(IEnumerable<Parameter> parameters)
        {
            var vm = App.DiContainer.Resolve<NotificationRemarkViewModel>(parameters);
            var page = new NotificationRemarkPage(vm);            
            await NavigatorService.PushPageAsync(page);
        }

        /// <summary>
        /// The parameter list is passed to BeginLifetimeScope, whose single-argument overloads take
        /// a tag or a builder action, so there it acts as the scope tag. The constructor arguments
        /// reach the view model through Resolve. The scope is disposed on return, together with any
        /// disposable components it created.
        /// </summary>
        public static T GetViewModel<T>(IEnumerable<Parameter> parameters) where T : BaseViewModel
        {

            using (var lifetime = App.DiContainer.BeginLifetimeScope(parameters))
            {
                return lifetime.Resolve<T>(parameters);
            }
        }

        /// <summary>
        /// V is resolved with the parameters and the result discarded. T is then resolved from the
        /// same child scope without parameters. The scope is disposed only after the push has been
        /// awaited.
        /// </summary>
        public static async Task GoToPageWithVmAsync<T, V>(IEnumerable<Parameter> parameters, bool isModal = false, bool animation = true) where T : ContentPage where V : BaseViewModel
        {

            using (var lifetime = App.DiContainer.BeginLifetimeScope())
            {
                lifetime.Resolve<V>(parameters);
                var page = lifetime.Resolve<T>();

                if (isModal)
                {
                    await NavigatorService.PushModalPageAsync(page, animation);
                }
                else
                {
                    await NavigatorService.PushPageAsync(page, animation);
                }
            }
        }

        public static async Task GoToPageWithParametersAsync<T>(IEnumerable<Parameter> parameters) where T : ContentPage
        {
            using (var lifetime = App.DiContainer.BeginLifetimeScope())
            {
                // Here the parameters go to the page's own constructor.
                var page = lifetime.Resolve<T>(parameters);

                await NavigatorService.PushPageAsync(page);
            }
        }

        /// <summary>
        /// Replaces the whole MainPage, not just the navigation stack. The LoginPage check runs on
        /// the calling thread, and the swap happens on the main thread.
        /// </summary>
        public static void GoToLogin()
        {
            if(Application.Current.MainPage.GetType().Equals(typeof(LoginPage)))
            {
                return;
            }

            MainThread.BeginInvokeOnMainThread(()=>
            {
                Application.Current.MainPage = new LoginPage();
            });
        }

        public static async Task GoToNotificationList()
        {
            // Expects MainPage to be a MasterDetailPage whose Detail is a NavigationPage; the
            // casts throw otherwise. Returns early so a second notifications list is not pushed
            // over one that is already showing.
            if (((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail).CurrentPage.GetType() == typeof(NotificationsListPage))
            {
                return;
            }

            using (var lifetime = App.DiContainer.BeginLifetimeScope())
            {
                var page = lifetime.Resolve<NotificationsListPage>();
                await NavigatorService.PushPageAsync(page);
            }
        }

        public static void GoToSync()
        {
            // Replaces MainPage with a syncing page whose flyout is hidden.
            var syncPage = new SyncingPage(){ IsFlyoutVisible = false };
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = syncPage;
            });
        }

        public static void InitializeMasterDetail()
        {
            // Builds a new flyout shell around the container's NavigationPage. The main-thread
            // call is not awaited, so the swap may finish after this method returns.
            var detail = App.DiContainer.Resolve<NavigationPage>();
            var rootmasterDetail = new RootMasterDetailPage
            {
                Master = new FlyoutMenuPage()
            };

            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // A NavigationPage that already has a parent is reset to its root page and
                // detached before it becomes the new Detail.
                if (detail.Parent != null)
                {
                    await detail.Navigation.PopToRootAsync();
                    detail.Parent = null;
                }

                rootmasterDetail.Detail = detail;
                Application.Current.MainPage = rootmasterDetail;
            });
        }

        /// <summary>
        /// Check if the condition of the If instruction is valid or not
        /// </summary>
        /// <returns>return true if valid else returns false</returns>
        private static bool IsOverallConditionValid(InstructionTreeNode node)
        {
            // Any condition sets the result. With null or empty Conditions it stays false, so the
            // If takes its false branch.
            bool isValid = false;

            List<bool> conditionList = new List<bool>();

            // Each condition names two fields as "InstructionName.Property". A condition with no
            // dot in either field is skipped and affects neither the result nor the AND/OR chain.
            node.InstructionData.Conditions?.ForEach(item =>
            {
                var field1 = item.Field1.Split('.');
                var field2 = item.Field2.Split('.');

                object field1Value;
                object field2Value = null;

                if (field1.Length > 1 && field2.Length > 1)
                {
                    var field1Instruction = node.FindNodeByInstructionName(field1[0])?.InstructionData;
                    // Reads the named property of the other instruction's log by reflection. The
                    // result is null if that instruction or its log is missing, and the property
                    // must exist on the log type.
                    field1Value = field1Instruction?.InstructionLog?.GetType().GetProperty(field1[1])
                        .GetValue(field1Instruction?.InstructionLog, null);

                    field1Value = GetCorrectType(field1Value, field1Instruction);


                    // A first part equal to DefaultInstructionName marks a literal in the form
                    // prefix.type.value. For example, a double-typed literal with value part "5"
                    // yields 5.0. A failed parse gives the type's default value. An unknown type,
                    // or fewer than three parts, leaves null, which makes the condition false.
                    if (field2[0].Equals(GlobalConstants.DefaultInstructionName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (field2.Length > 2)
                        {
                            if (field2[1].Equals(GlobalConstants.DataTypeBoolean, StringComparison.OrdinalIgnoreCase))
                            {
                                bool.TryParse(field2[2], out bool booleanResult); field2Value = booleanResult;
                            }
                            else if (field2[1].Equals(GlobalConstants.DataTypeDouble, StringComparison.OrdinalIgnoreCase))
                            {
                                double.TryParse(field2[2], out double doubleResult); field2Value = doubleResult;
                            }
                            else if (field2[1].Equals(GlobalConstants.DateTypeDateTime, StringComparison.OrdinalIgnoreCase))
                            {
                                DateTime.TryParse(field2[2], out DateTime dateResult); field2Value = dateResult;
                            }
                        }
                    }
                    else
                    {
                        var field2Instruction = node.FindNodeByInstructionName(field2[0])?.InstructionData;
                        field2Value = field2Instruction?.InstructionLog?.GetType().GetProperty(field2[1])
                            .GetValue(field2Instruction?.InstructionLog, null);

                        field2Value = GetCorrectType(field2Value, field2Instruction);
                    }

                    bool isResolved = IsObjectValidForTypes(field1Value, field2Value, item.Operator, field1Instruction);

                    // AndOr 0 means AND: the first evaluated result seeds isValid and later ones
                    // are ANDed in. Any other value means OR. For results true then false, AND
                    // gives false and OR gives true. conditionList is used only to tell whether a
                    // condition has already been evaluated.
                    if (node.InstructionData.AndOr == 0)
                    {
                        // AND Condition
                        isValid = conditionList.Count > 0 ? isValid && isResolved : isResolved;
                    }
                    else
                    {
                        // OR Condition
                        isValid = isValid || isResolved;
                    }

                    conditionList.Add(isResolved);
                }
            });
            return isValid;
        }


        /// <summary>
        /// DateTime instruction values are reparsed from their string form. Temperature values
        /// logged in Fahrenheit are converted with ToCelsius. All other values pass through
        /// unchanged.
        /// </summary>
        private static object GetCorrectType(object value, Instruction inst)
        {
            if (value == null)
            {
                return null;
            }
            if (inst?.InstructionTypeID == (int)InstructionTypeID.DateTime)
            {
                return DateTime.Parse(value.ToString());
            }
            else if (inst?.InstructionTypeID == (int)InstructionTypeID.Temperature && inst is Instruction)
            {
                var type = inst.InstructionLog?.TemperatureType;
                if (type == (int)TemperatureUnit.Fahrenheit)
                {
                    return double.Parse(value.ToString()).ToCelsius();
                }
            }
            return value;
        }

        /// <summary>
        /// Date-only takes precedence when both flags are set. Otherwise the comparison uses only
        /// the time part, or the full value.
        /// </summary>
        private static int CompareDateTypes(DateTime date1, DateTime date2, bool isDateOnly, bool isTimeOnly)
        {
            if (isDateOnly)
            {
                return date1.CompareOnlyDate(date2);
            }
            else if (isTimeOnly)
            {
                return date1.CompareOnlyTime(date2);
            }
            else
            {
                return date1.CompareTo(date2);
            }
        }
        /// <summary>
        /// Null on either side gives false. Only GreaterThan and LessThan are distinct operators;
        /// any other operator value is treated as equality. Strings and doubles are parsed as
        /// doubles, so "12" compared with 10.0 using GreaterThan gives true, and a non-numeric
        /// string throws. Bools are compared only under equality. The date flags come from field1's
        /// instruction.
        /// </summary>
        private static bool IsObjectValidForTypes(object field1Value, object field2Value, int operatorType , Instruction instruction)
        {
            bool isTrue = false;
            if (field1Value == null || field2Value == null)
            {
                return isTrue;
            }

            if (operatorType == (int)OperatorType.GreaterThan)
            {
                if (field1Value is double || field1Value is string)
                {
                    isTrue = double.Parse(field1Value.ToString()) > double.Parse(field2Value.ToString());
                }
                else if (field1Value is DateTime && field2Value is DateTime)
                {

                    isTrue = CompareDateTypes((DateTime)field1Value, (DateTime)field2Value, instruction.IsOnlyDate,
                        instruction.IsOnlyTime) > 0;
                }
                else if (field1Value is int)
                {
                    isTrue = int.Parse(field1Value.ToString()) > int.Parse(field2Value.ToString());
                }
            }
            else if (operatorType == (int)OperatorType.LessThan)
            {
                if (field1Value is double || field1Value is string)
                {
                    isTrue = double.Parse(field1Value.ToString()) < double.Parse(field2Value.ToString());
                }
                else if (field1Value is DateTime && field2Value is DateTime)
                {

                    isTrue = CompareDateTypes((DateTime) field1Value, (DateTime) field2Value, instruction.IsOnlyDate,
                        instruction.IsOnlyTime) < 0;
                }
                else if (field1Value is int)
                {
                    isTrue = int.Parse(field1Value.ToString()) < int.Parse(field2Value.ToString());
                }
            }
            else
            {
                if (field1Value is double || field1Value is string)
                {
                    isTrue = double.Parse(field1Value.ToString()).Equals(double.Parse(field2Value.ToString()));
                }
                else if (field1Value is DateTime && field2Value is DateTime)
                {
                    isTrue = CompareDateTypes((DateTime) field1Value, (DateTime) field2Value, instruction.IsOnlyDate,
                        instruction.IsOnlyTime) == 0;
                }
                else if (field1Value is int)
                {
                    isTrue = int.Parse(field1Value.ToString()).Equals(int.Parse(field2Value.ToString()));
                }
                else if (field1Value is bool)
                {
                    isTrue = (bool) field1Value == bool.Parse(field2Value.ToString());
                }
            }

            return isTrue;
        }

        /// <summary>
        /// Removes the page from the navigation stack without popping the pages above it.
        /// </summary>
        public static void RemovePageFromStack(Page page)
        {
            NavigatorService.RemovePage(page);
        }

        public static async Task GoToRefrigeration()
        {
            // Pushes the refrigeration cabinet page, resolved from the root container.
            var page = App.DiContainer.Resolve<RefrigerationCabinetPage>();
            await NavigatorService.PushPageAsync(page);
        }
    }
}
