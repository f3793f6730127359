/*
 * Keeps the operator's processing date in step with the calendar day of a configured business time
 * zone. SetForm must be called before anything else. It hooks the form's load event and the
 * OpenDayUtils reglament event, and both paths end in the private ChangeDay. On load the current
 * business-zone time is recorded. Only in Config day-opening mode is a WinForms timer then
 * started, and each tick opens a new day once the business date differs from the recorded one.
 * ChangeDay saves the new date, refreshes the form and reinitialises the sequence, then checks the
 * day just closed.
 */
using System;
using System.Windows.Forms;
using obveza.Logs;
using obveza.Sign;
using obveza.Tools;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Common.Tools;
using beltatra.Oper.Properties;

namespace beltatra.Oper
{
    public class ChangeBusinessDayPresenter
    {
        private const int MINUTE_MS_DURATION = 60000;
        private const int HOUR_MS_DURATION = 3600000;

        private readonly Timer _changeDayTimer = new Timer();
        private IOperForm _operForm;
        private DateTime _startBusinessDay;

        public ChangeBusinessDayPresenter()
        {
            // IntervalProducer is static, so the first instance creates it from the configured
            // zone and every later instance reuses that same object.
            if (IntervalProducer == null)
            {
                IntervalProducer = new NextDayIntervalProducer(TimeZoneInfo.FindSystemTimeZoneById(beltatraCfg.Processing.AutoDayOpeningTimeZone), null);
            }
        }

        private static NextDayIntervalProducer IntervalProducer { get; set; }

        public void SetForm(IOperForm operForm)
        {
            _operForm = operForm;

            _operForm.OperFormLoad += OperFormLoad;
            OpenDayUtils.ReceiveEd574ModeByReglament += ChangeDay;
        }

        public void ChangeDay(string newDay)
        {
            // The text is parsed with Input.StrToDate and then handled by the DateTime overload,
            // which skips the save when the date is already current.
            ChangeDay(Input.StrToDate(newDay));
        }

        private void OperFormLoad(object sender, EventArgs e)
        {
            var localTimeNow = DateTime.Now;
            // This recorded business-zone moment is the baseline, so the first tick opens a day
            // only if the business date has moved since the form loaded.
            _startBusinessDay = TimeZoneInfo.ConvertTime(localTimeNow, TimeZoneInfo.Local, IntervalProducer.BusinessDayTimeZone);

            _operForm.SetOperationalDay(OperatorConfigMapper.Processing.ProcessingDateAsString);

            // In other modes no timer is set up, and the day changes only through ChangeDay calls
            // such as the OpenDayUtils event hooked in SetForm.
            if (beltatraCfg.Processing.DayOpeningMode != DayOpeningMode.Config)
            {
                return;
            }

            _changeDayTimer.Tick += ChangeDayTimerTick;

            ObvezaLog.Print(LogMsgTypes.Notification, Resources.setBDChangeTimer,
                string.Format(Resources.selectedTimezone, IntervalProducer.BusinessDayTimeZone));

            SetTimer(localTimeNow);
            _changeDayTimer.Start();
        }

        private void ChangeDayTimerTick(object sender, EventArgs e)
        {
            try
            {
                // The timer stays disabled while the tick runs, so a slow day change cannot
                // overlap the next tick. If any step throws, the catch only logs and the timer is
                // not re-enabled.
                _changeDayTimer.Enabled = false;

                var localTimeNow = DateTime.Now;
                var currentBusinessTime = TimeZoneInfo.ConvertTime(localTimeNow, TimeZoneInfo.Local, IntervalProducer.BusinessDayTimeZone);

                // The date opened becomes the start date, so later ticks of that day leave the
                // processing date (also one the operator set by hand) as it is.
                if (_startBusinessDay.Date != currentBusinessTime.Date)
                {
                    _startBusinessDay = currentBusinessTime;
                    // The new date is the business date plus DaysShifting minus one. With
                    // DaysShifting 1 it is the business date itself, and with 2 it is the
                    // following day.
                    ChangeDay(currentBusinessTime.Date.AddDays(beltatraCfg.Processing.DaysShifting - 1));
                }

                // The next interval is recomputed on every tick from the local time read at the
                // start of this tick.
                SetTimer(localTimeNow);
                _changeDayTimer.Enabled = true;
            }
            catch (Exception exception)
            {
                ObvezaLog.Print(LogMsgTypes.Error, "ChangeDayTimer_Tick", exception.Message);
            }
        }

        private void SetTimer(DateTime localTime)
        {
            DateTime launchLocalTime;
            // GetInterval returns the wait until the next day change and hands back the local
            // launch moment through the out parameter, which is logged in both local time and UTC.
            var newInterval = IntervalProducer.GetInterval(localTime, out launchLocalTime);

            ObvezaLog.Print(LogMsgTypes.Notification, Resources.setBDChangeTimer,
                string.Format(Resources.nextBusinessDayTime, launchLocalTime, launchLocalTime.ToUniversalTime()));

            // The wait is capped, so the timer re-checks more often as the launch nears. For
            // example, 9,000,000 ms becomes 3,600,000, 420,000 ms becomes 180,000, and 120,000 ms
            // stays as it is.
            if (newInterval > HOUR_MS_DURATION)
            {
                newInterval = HOUR_MS_DURATION;
            }
            else if (newInterval > MINUTE_MS_DURATION*10)
            {
                newInterval = MINUTE_MS_DURATION*10;
            }
            else if (newInterval > MINUTE_MS_DURATION*3)
            {
                newInterval = MINUTE_MS_DURATION*3;
            }

            ObvezaLog.Print(LogMsgTypes.Notification, Resources.setBDChangeTimer, string.Format(Resources.timerSetInterval, newInterval));

            _changeDayTimer.Interval = newInterval;
        }

        private void ChangeDay(DateTime newDay)
        {
            try
            {
                // The old date is read before it is overwritten, because it is needed for the log
                // message and for the error check on the day being closed.
                var operatorProcessingDate = OperatorConfigMapper.Processing.ProcessingDate;
                if (operatorProcessingDate != newDay)
                {
                    OperatorConfigMapper.Processing.ProcessingDate = newDay;
                    OperatorConfigMapper.Instance.Save();

                    _operForm.SetOperationalDay(newDay.ToString(@"dd.MM.yyyy"));
                    // The sequence is re-initialised with the client's Uic right after the new
                    // date is saved.
                    BeltatraSeq.Init(OperatorConfigMapper.ClientInfo.Uic);

                    ObvezaLog.Print(LogMsgTypes.Notification, nameof(ChangeDay), string.Format(Resources.changeBDDate, operatorProcessingDate, newDay));

                    // The check runs on the previous processing date, not the new one.
                    if (OpenDayUtils.CheckErrorsInDay(operatorProcessingDate))
                    {
                        ObvezaLog.Print(LogMsgTypes.Error, nameof(ChangeDay) + @".checkErrorsInDay", Resources.procDateThereAreRejected);
                    }

                    OpenDayUtils.CheckOutputFolders();
                }
                else
                {
                    ObvezaLog.Print(LogMsgTypes.Notification, nameof(ChangeDay), string.Format(Resources.bdAlreadyOpened, newDay));
                }
            }
            catch (Exception exception)
            {
                // Failures are only logged and never rethrown, so callers such as the timer tick
                // and the event handler never see them.
                ObvezaLog.Print(LogMsgTypes.Error, nameof(ChangeDay), exception.Message);
            }
        }
    }
}
