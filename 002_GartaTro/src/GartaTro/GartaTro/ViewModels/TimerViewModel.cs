/*
 * Runs a countdown for a timed instruction. Starting it truncates the instruction's minutes, runs
 * the CountDownTimer, caches a TimerInstance under a key made of instruction name plus module ID,
 * and schedules a local notification and a server reminder for when the time runs out. When the
 * page comes back, ValidateTimer rebuilds the remaining time from the stored start time and
 * resumes or closes out the countdown. It reads that start time from the module log when a module
 * is in progress, otherwise from the cache. The timer callbacks update TimeDisplayText and the
 * Next and Start flags that the page binds to.
 */
using MobileComponents.ViewModels;
using GartaTro.Cache;
using GartaTro.Enums;
using GartaTro.Locale;
using GartaTro.Models;
using GartaTro.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using GartaTro.Modules;
using GartaTro.Extensions;

namespace GartaTro.ViewModels
{
    public class TimerViewModel : BaseInstructionViewModel
    {
        #region Private Members
        private ICacheStorage cache;

        private string displayText;

        private bool isNextEnabled;

        private bool isStartTimerEnabled;

        private bool isActivityStarted;

        /// <summary>
        /// Shared app state: IsNewTimer, the current staff, the module log and the in-progress
        /// modules are all read or written here.
        /// </summary>
        private ContextHolder context;

        private readonly IAppSettings appSettings;

        /// <summary>
        /// Reused across starts: once created, later starts only give it a new ID, so its StartTime
        /// and TimeLeft stay as first set.
        /// </summary>
        private TimerInstance CurrentTimerInstance;
        #endregion

        #region Constructors
        public TimerViewModel(ICacheStorage cache, ContextHolder context, ILocalNotificationService notificationService, ICacheProxy cacheProxy, IAppSettings appSettings)
        {
            this.appSettings = appSettings;
            this.cache = cache;
            // The timer field initializer runs before this constructor body, so the callbacks can
            // be attached here.
            timer.TimeChanged = () =>
            {
                TimeDisplayText = timer.TimeLeftFullStr;
            };
            IsStartTimerEnabled = true;
            // A natural finish unlocks Next and marks the activity as no longer running, which
            // SyncTimerLog checks before raising OnPartialLogSaved.
            timer.CountDownFinished = () =>
            {
                IsNextEnabled = true;
                isActivityStarted = false;
            };
            this.context = context;
            // A manual stop also unlocks Next, but it leaves isActivityStarted set.
            StopTimerCommand = new Command(() =>
            {
                timer.Stop();
                IsNextEnabled = true;
            });
            StartTimerCommand = new Command(async () =>
            {
                // Clearing IsNewTimer lets a later ValidateTimer call restore this countdown
                // instead of returning early.
                context.IsNewTimer = false;
                IsStartTimerEnabled = false;
                isActivityStarted = true;
                // The fractional part is dropped, so 10.7 minutes runs as 10 minutes, and the
                // notification and reminder use the same 10.
                var minutes = (int)Math.Truncate(CurrentInstruction.TimeInMinutes);
                timer.SetTime(TimeSpan.FromMinutes(minutes));
                timer.Start();
                IsNextEnabled = false;
                await CreateTimerNotification(notificationService, minutes, cacheProxy).ConfigureAwait(false);
            });
        }
        #endregion

        #region Properties
        public Action OnPartialLogSaved { get; set; }

        public ICommand StartTimerCommand { get; set; }

        public ICommand StopTimerCommand { get; set; }

        public string TimeDisplayText
        {
            get
            {
                return displayText;
            }

            set
            {
                displayText = value;
                NotifyPropertyChanged(nameof(TimeDisplayText));
            }
        }

        public bool IsNextEnabled
        {
            get
            {
                return isNextEnabled;
            }

            set
            {
                isNextEnabled = value;
                NotifyPropertyChanged(nameof(IsNextEnabled));
            }
        }

        public bool IsStartTimerEnabled
        {
            get
            {
                return isStartTimerEnabled;
            }

            set
            {
                isStartTimerEnabled = value;
                NotifyPropertyChanged(nameof(IsStartTimerEnabled));
            }
        }

        /// <summary>
        /// Public field rather than a property; the constructor attaches its callbacks.
        /// </summary>
        public CountDownTimer timer = new CountDownTimer();
        #endregion

        #region Methods    
        /// <summary>
        /// Saves the timer start, then schedules two alerts for the same moment: a local
        /// notification at local time now plus the minutes, and a reminder at UTC now plus the
        /// minutes that goes to the reminder endpoint through the cache proxy. Both carry the timer
        /// instance ID, so the notification and the reminder's TaskID match.
        /// </summary>
        private async Task CreateTimerNotification(ILocalNotificationService notificationService, int timeInMinutes, ICacheProxy cacheProxy)
        {
            if (CurrentTimerInstance != null)
            {
                CurrentTimerInstance.TimerInstanceId = GetUniqueTimerInstanceId();
            }
            else
            {
                CurrentTimerInstance = new TimerInstance()
                {
                    TimeLeft = timer.TimeLeft,
                    ModifiedAt = DateTime.Now,
                    StartTime = DateTime.Now,
                    InstructionName = CurrentInstruction?.InstructionName,
                    TimerInstanceId = GetUniqueTimerInstanceId()
                };
            }
            // The timer instance has to exist and be cached before the alerts are built, because
            // both alerts take their IDs from it.
            await SaveTimerStartTime(CurrentTimerInstance);
            var description = Strings.Notification_TimerFinished + CurrentModule?.ModuleName;
            NotificationsListDisplayModel notificationModel = new NotificationsListDisplayModel()
            {
                NotificationID = CurrentTimerInstance.TimerInstanceId,
                NotificationText = description,
                NotificationTypeID = (int)NotificationsTypes.Alert,
                RaisedBy = context.CurrentStaff.StaffName,
                RaisedOn = DateTime.UtcNow,
                SiteID = tokenStore.SiteId,
                NotificationType = NotificationsTypes.Alert.GetEnumString()
            };
            var notificationRequest = new NotificationRequest<NotificationsListDisplayModel>
            {
                NotificationId = CurrentTimerInstance.TimerInstanceId,
                NotifyTime = DateTime.Now.Add(TimeSpan.FromMinutes(timeInMinutes)),
                Description = description,
                Title = NotificationsTypes.Alert.GetEnumString(),
                Data = notificationModel
            };
            notificationService.Show<NotificationsListDisplayModel>(notificationRequest);
            // The request URI joins the configured base URL with the reminder path, with nothing
            // inserted between them.
            var restReminderRequest = new ReminderRequest()
            {
                RequestUri = $"{appSettings["AppSettings:BaseUrl"]}{GlobalConstants.NotificationReminderURL}",
                Reminder = new ScheduledReminder()
                {
                    ExecuteAt = DateTime.UtcNow.Add(TimeSpan.FromMinutes(timeInMinutes)),
                    SiteID = tokenStore.SiteId,
                    ModifiedBy = context.CurrentStaff.StaffName,
                    CreatedBy = context.CurrentStaff.StaffName,
                    CreatedOn = DateTime.UtcNow,
                    CreatedByID = context.CurrentStaff.StaffID,
                    Reminderfor = tokenStore.SiteId,
                    Description = description,
                    TaskName = CurrentInstruction.InstructionName,
                    TaskID = CurrentTimerInstance.TimerInstanceId
                }
            };            
            await cacheProxy.SaveAndPostItemAsync(Resource.TimerReminder, null, restReminderRequest);
        }

        /// <summary>
        /// Returns the milliseconds elapsed since local midnight. For 13:05:07.250 that is
        /// 46,800,000 + 300,000 + 7,000 + 250 = 47,107,250. The result lies between 0 and
        /// 86,399,999, so the cast to int cannot overflow, and two calls in the same millisecond
        /// return the same value.
        /// </summary>
        private int GetUniqueTimerInstanceId()
        {
            var representationTime = DateTime.Now;
            DateTime time = DateTime.MinValue;
            time = time.AddHours(representationTime.Hour);
            time = time.AddMinutes(representationTime.Minute);
            time = time.AddSeconds(representationTime.Second);
            time = time.AddMilliseconds(representationTime.Millisecond);
            return (int)(time.Ticks / TimeSpan.TicksPerMillisecond);
        }

        /// <summary>
        /// Restores the countdown when the page reappears. It returns at once for a timer that has
        /// not been started. The work is queued on the main thread without being awaited, and
        /// faults go to LogService through the OnlyOnFaulted continuation.
        /// </summary>
        public void ValidateTimer()
        {
            if (context.IsNewTimer)
            { return; }
            _ = MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await Task.Delay(100); //sometimes the UI ain't initialized till this arrives, just a pass
                var timerLog = await GetTimerTimeLeft();
                // Takes the resume branch when whole minutes remain or, with under a minute left,
                // when seconds remain. For 30 s left, TotalMinutes is 0.5, which casts to 0, and
                // Seconds is 30. A zero or negative span has no positive part, so it goes to the
                // finished branch.
                if ((int)timerLog.TotalMinutes > 0 || (int)timerLog.TotalMinutes <= 0 && timerLog.Seconds > 0)
                {
                    // For 475 s left this sets 7 minutes and 55 seconds.
                    timer.SetTime((int)timerLog.TotalMinutes, timerLog.Seconds);
                    if (!timer.IsRunning)
                    {
                        timer.Start();
                    }

                    IsStartTimerEnabled = false;
                }
                else
                {
                    // Time is up: the display is pinned to zero and Next is unlocked.
                    timer.Stop();
                    TimeDisplayText = TimeSpan.Zero.ToString(GlobalConstants.DateTimeFormatConstants.TimeMinutesSecondsFormat);
                    IsNextEnabled = true;
                    // While a module is in progress, a finished timer also keeps Start disabled,
                    // so it cannot be run again.
                    if (context.IsModuleInProgress)
                    {
                        IsStartTimerEnabled = false;
                    }
                }
            }).ContinueWith(task => LogService.LogException(task.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }
        /// <summary>
        /// Stamps the object with the cache key and the instruction log with the UTC start time,
        /// then caches it under the timer-start key. GetTimerTimeLeft and SyncTimerLog read it back
        /// with the same key.
        /// </summary>
        public async Task<bool> SaveTimerStartTime(TimerInstance timerObj)
        {
            // The key is the instruction name followed directly by the module ID; the three
            // methods that use it must build it the same way.
            var cacheKey = CurrentInstruction.InstructionName + CurrentModule.ModuleID;
            timerObj.Key = cacheKey;
            CurrentInstruction.InstructionLog.StartTime = DateTime.UtcNow;
            return await cache.SaveAsync(GlobalConstants.CacheKey.TimerStartInstruction.GenerateCacheKey(cacheKey), timerObj);
        }

        /// <summary>
        /// Writes the timer state to the instruction log. It uses the cached instance when there is
        /// one, otherwise it builds one from the module log entry whose InstructionLogId equals the
        /// instruction name. If neither exists, SaveLog receives null.
        /// </summary>
        public async Task SyncTimerLog(bool isTimerFinished = false)
        {
            var cacheKey = CurrentInstruction.InstructionName + CurrentModule.ModuleID;
            var timerLogModel = await cache.GetByKeyAsync<TimerInstance>((GlobalConstants.CacheKey.TimerStartInstruction.GenerateCacheKey(cacheKey)));
            if (timerLogModel == null)
            {
                var instructionLog = context.CurrentModuleLog.InstructionsOutput.Find(x => x?.InstructionLogId?.Equals(CurrentInstruction.InstructionName) == true);
                if (instructionLog != null)
                {
                    timerLogModel = new TimerInstance
                    {
                        StartTime = instructionLog.StartTime,
                        IsTimerFinished = isTimerFinished,
                        InstructionName = CurrentInstruction?.InstructionName
                    }; 
                }
            }
            else
            {
                timerLogModel.IsTimerFinished = isTimerFinished;
            }
            SaveLog(timerLogModel);
            // OnPartialLogSaved fires only when the current module log is not in the in-progress
            // list, a countdown is running, and this sync is not the finish.
            if (context.InProgressModules?.Find(x => !string.IsNullOrWhiteSpace(x.Id) && x.Id.Equals(context.CurrentModuleLog.Id)) == null && isActivityStarted && isTimerFinished == false)
            {
                OnPartialLogSaved?.Invoke();
            }
        }

        /// <summary>
        /// Remaining seconds are the truncated instruction minutes times 60, minus the whole
        /// seconds elapsed since the start time (converted to local time). Example: 10 minutes
        /// started 125 s ago gives 600 − 125 = 475 s. Elapsed time of zero or less returns zero,
        /// and an overrun returns a negative span.
        /// </summary>
        public async Task<TimeSpan> GetTimerTimeLeft()
        {
            DateTime startTime = DateTime.Now;
            // While a module is in progress, the start time comes from the module log entry
            // matched by instruction name; otherwise it comes from the cached TimerInstance.
            if (context.IsModuleInProgress)
            {
                startTime = context.CurrentModuleLog.InstructionsOutput.Find(x => x.InstructionName.Equals(CurrentInstruction.InstructionName)).StartTime.ToLocalTime();
            }
            else
            {
                var cacheKey = CurrentInstruction.InstructionName + CurrentModule.ModuleID;
                startTime = (await cache.GetByKeyAsync<TimerInstance>(GlobalConstants.CacheKey.TimerStartInstruction.GenerateCacheKey(cacheKey))).StartTime.ToLocalTime();
            }
            var elapsedTimeSpan = DateTime.Now - startTime;
            var minutes = (int)Math.Truncate(CurrentInstruction.TimeInMinutes);
            var elapsedSeconds = (int)elapsedTimeSpan.TotalSeconds;
            var leftSeconds = elapsedSeconds > 0 ? minutes * 60 - elapsedSeconds : 0;
            return TimeSpan.FromSeconds(leftSeconds);
        }

        /// <summary>
        /// Resets IsNewTimer before disposing the timer, matching the state that a started timer
        /// leaves.
        /// </summary>
        internal void DisposeTimer()
        {
            context.IsNewTimer = false;
            timer.Dispose();
        }
        #endregion
    }
}
