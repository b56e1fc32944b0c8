/*
 * Holds one process-wide timesheet resolution setting: a base step and the list of steps offered
 * with it. The single instance is built when the class is first used. At that point it reads the
 * step from the application settings. If the setting is missing, it takes the step from the
 * "resolution" attribute of the start-date field of a fresh timesheet model and writes it back.
 * The numeric setting picks one of the preset lists. Helpers convert between TimesheetResolution
 * and the calendar library's HoursResolutions, write the base back to the config, and turn enum
 * names into spaced text.
 */
using System;
using System.Text;
using ComponentGo.Calendars;
using CMS.Business.DataDriven.Timesheet;
using CMS.Config;
using CMS.Ui.Util;
using CMS.Business.Util;

namespace CMS.Ui.Timesheet
{
    /// <summary>
    /// Util class for managing timesheet resolutions.
    /// </summary>
    public class TimesheetResolutionUtil
    {
        /// <summary>
        /// Application-settings key that stores the base resolution as an integer string.
        /// </summary>
        public static string RESOLUTION_CONFIG_KEY = "cms.timesheet.resolution";

        /// <summary>
        /// Each preset list starts with OneMinute, contains its own base step, and ends with
        /// OneHour, TwoHours and ThreeHours.
        /// </summary>
        public static TimesheetResolution[] RES_ONE = new TimesheetResolution[] { 
            TimesheetResolution.OneMinute,
            TimesheetResolution.FiveMinutes, 
            TimesheetResolution.SixMinutes,
            TimesheetResolution.TenMinutes,                                             
            TimesheetResolution.FifteenMinutes,
            TimesheetResolution.TwentyMinutes,
            TimesheetResolution.ThirtyMinutes,
            TimesheetResolution.OneHour,
            TimesheetResolution.TwoHours,
            TimesheetResolution.ThreeHours
        };
        public static TimesheetResolution[] RES_FIVE = new TimesheetResolution[] { 
            TimesheetResolution.OneMinute,
            TimesheetResolution.FiveMinutes, 
            TimesheetResolution.TenMinutes,                                             
            TimesheetResolution.FifteenMinutes,
            TimesheetResolution.TwentyMinutes,
            TimesheetResolution.ThirtyMinutes,
            TimesheetResolution.OneHour,
            TimesheetResolution.TwoHours,
            TimesheetResolution.ThreeHours
        };
        /// <summary>
        /// The six-minute preset omits the 5, 10, 15 and 20 minute steps.
        /// </summary>
        public static TimesheetResolution[] RES_SIX = new TimesheetResolution[] { 
            TimesheetResolution.OneMinute,
            TimesheetResolution.SixMinutes,
            TimesheetResolution.ThirtyMinutes,
            TimesheetResolution.OneHour,
            TimesheetResolution.TwoHours,
            TimesheetResolution.ThreeHours
        };
        public static TimesheetResolution[] RES_TEN = new TimesheetResolution[] { 
            TimesheetResolution.OneMinute,
            TimesheetResolution.FiveMinutes, 
            TimesheetResolution.TenMinutes,                                             
            TimesheetResolution.TwentyMinutes,
            TimesheetResolution.ThirtyMinutes,
            TimesheetResolution.OneHour,
            TimesheetResolution.TwoHours,
            TimesheetResolution.ThreeHours
        };
        public static TimesheetResolution[] RES_FIFTEEN = new TimesheetResolution[] { 
            TimesheetResolution.OneMinute,
            TimesheetResolution.FiveMinutes, 
            TimesheetResolution.TenMinutes,
            TimesheetResolution.FifteenMinutes,
            TimesheetResolution.ThirtyMinutes,
            TimesheetResolution.OneHour,
            TimesheetResolution.TwoHours,
            TimesheetResolution.ThreeHours
        };
        public static TimesheetResolution[] RES_TWENTY = new TimesheetResolution[] { 
            TimesheetResolution.OneMinute,
            TimesheetResolution.FiveMinutes, 
            TimesheetResolution.TenMinutes,
            TimesheetResolution.TwentyMinutes,
            TimesheetResolution.OneHour,
            TimesheetResolution.TwoHours,
            TimesheetResolution.ThreeHours
        };
        /// <summary>
        /// The thirty-minute preset offers every minute step except twenty.
        /// </summary>
        public static TimesheetResolution[] RES_THIRTY = new TimesheetResolution[] { 
            TimesheetResolution.OneMinute,
            TimesheetResolution.FiveMinutes,
            TimesheetResolution.SixMinutes,
            TimesheetResolution.TenMinutes,
            TimesheetResolution.FifteenMinutes,
            TimesheetResolution.ThirtyMinutes,
            TimesheetResolution.OneHour,
            TimesheetResolution.TwoHours,
            TimesheetResolution.ThreeHours
        };

        /// <summary>
        /// Built eagerly, so Initialize, with its config read, a possible model lookup and a config
        /// write, runs the first time anything touches this class.
        /// </summary>
        private static TimesheetResolutionUtil instance = new TimesheetResolutionUtil();

        /// <summary>
        /// Fifteen minutes is the starting value, and Initialize overwrites it.
        /// </summary>
        private TimesheetResolution[] resolutions = RES_FIFTEEN;
        private TimesheetResolution baseResolution = TimesheetResolution.FifteenMinutes;

        private TimesheetResolutionUtil()
        {
            Initialize();
        }
        /// <summary>
        /// Returns the singleton instance of this utility class.
        /// </summary>
        public static TimesheetResolutionUtil Instance
        {
            get
            {
                return TimesheetResolutionUtil.instance;
            }
        }
        /// <summary>
        /// Provides the delegate to a list of all TimesheetResolution values available.
        /// Value for this property is generatd on-the-fly from Initialize() method.
        /// </summary>
        public TimesheetResolution[] Resolutions
        {
            // Returns one of the shared static preset arrays itself, not a copy, so changes to it
            // are seen by every caller.
            get
            {
                return resolutions;
            }
        }
        /// <summary>
        /// Initialize the list of TimesheetResolution available and sets the default
        /// resolution. If the value has not been set (which is true on first use) 
        /// then the default is taken from the timesheet model and saved in the configuration.
        /// </summary>
        private void Initialize()
        {
            // Marks that the value came from the model rather than the config, so it must be
            // written back.
            bool newData = false;
            string currentResolution = CMSConfigurationSettings.AppSettings[RESOLUTION_CONFIG_KEY];

            // An empty or missing setting means first use, and the default comes from the model.
            if (String.IsNullOrEmpty(currentResolution))
            {
                newData = true;

                //Temporarily make a timesheet instance to get the default setting from.
                ITimesheetInfo info = BusinessAdapter.Instance.Timesheet.MakeTimesheetInstance();

                // Locates the start-date attribute of the temporary entry through the model's role
                // map.
                CMS.Business.DataDriven.IDataDrivenAttribute attrib = info[info.Model.AttributeRoles[TimesheetAttributeRoles.START_DATE]];

                // The "as string" cast yields null when the attribute holds no string.
                currentResolution = attrib.Model.UiControl.Attributes["resolution"] as string;
            }
            try
            {
                // Convert.ToInt32 turns a null string into 0, which falls to the default case;
                // text that is not a number throws and is handled by the catch.
                int resolution = Convert.ToInt32(currentResolution);
   
                // Example: "20" selects RES_TWENTY with a TwentyMinutes base, while an unlisted
                // number such as 45 falls back to fifteen minutes.
                switch (resolution)
                {
                    case 1:
                        this.resolutions = RES_ONE;
                        this.baseResolution = TimesheetResolution.OneMinute;
                        break;
                    case 5:
                        this.resolutions = RES_FIVE;
                        this.baseResolution = TimesheetResolution.FiveMinutes;
                        break;
                    case 6:
                        this.resolutions = RES_SIX;
                        this.baseResolution = TimesheetResolution.SixMinutes;
                        break;
                    case 10:
                        this.resolutions = RES_TEN;
                        this.baseResolution = TimesheetResolution.TenMinutes;
                        break;
                    case 15:
                        this.resolutions = RES_FIFTEEN;
                        this.baseResolution = TimesheetResolution.FifteenMinutes;
                        break;
                    case 20:
                        this.resolutions = RES_TWENTY;
                        this.baseResolution = TimesheetResolution.TwentyMinutes;
                        break;
                    case 30:
                        this.resolutions = RES_THIRTY;
                        this.baseResolution = TimesheetResolution.ThirtyMinutes;
                        break;
                    // Any number outside 1, 5, 6, 10, 15, 20 and 30 gets the fifteen-minute
                    // preset.
                    default:
                        this.resolutions = RES_FIFTEEN;
                        this.baseResolution = TimesheetResolution.FifteenMinutes;
                        break;
                }
                // The config is written only when the value came from the model, and after the
                // switch, so it stores the resolved base.
                if (newData)
                {
                    SaveResolution();
                }
            }
            catch (Exception e)
            {
                // On a bad value or a failed save, the error is logged and the fifteen-minute
                // preset is used.
                CMSLogger.Logger.Error(e);
                this.resolutions = RES_FIFTEEN;
                this.baseResolution = TimesheetResolution.FifteenMinutes;
            }
        }
        /// <summary>
        /// Returns the base hours resolutiuon.
        /// </summary>
        public HoursResolutions CurrentHoursResolution
        {
            get
            {
                // Converted on each read from the stored TimesheetResolution base.
                return ToHoursResolution(baseResolution);
            }
            set
            {
                // Only the base changes and is saved; Resolutions keeps the list chosen at
                // start-up.
                baseResolution = FromHoursResolution(value);
                SaveResolution();
            }
        }
        /// <summary>
        /// Returns a array of the hours resolution evaluated from the TimesheetResolution
        /// list provided in standard Resolutions property.
        /// </summary>
        public HoursResolutions[] ToHoursResolutions
        {
            get
            {
                // Builds a new array each time, in the same order as Resolutions.
                TimesheetResolution[] res = Resolutions;
                HoursResolutions[] hres = new HoursResolutions[res.Length];
                for (int i = 0; i < res.Length; i++)
                {
                    // Instance is this same singleton, so this is the one-to-one mapping below.
                    hres[i] = Instance.ToHoursResolution(res[i]);
                }
                return hres;
            }
        }
        /// <summary>
        /// Maps from a TimesheetResolution value torefective HoursResolution value 
        /// </summary>
        /// <param name="resolution">is a value in the TimesheetResolution enumeration</param>
        /// <returns>equivalence value from HoursResolutions</returns>
        public HoursResolutions ToHoursResolution(TimesheetResolution resolution)
        {
            // Values not listed below map to OneMinute.
            HoursResolutions hrs = HoursResolutions.OneMinute;
            switch (resolution)
            {
                case TimesheetResolution.OneMinute:
                    hrs = HoursResolutions.OneMinute;
                    break;
                case TimesheetResolution.FiveMinutes:
                    hrs = HoursResolutions.FiveMinutes;
                    break;
                case TimesheetResolution.SixMinutes:
                    hrs = HoursResolutions.SixMinutes;
                    break;
                case TimesheetResolution.TenMinutes:
                    hrs = HoursResolutions.TenMinutes;
                    break;
                case TimesheetResolution.FifteenMinutes:
                    hrs = HoursResolutions.FifteenMinutes;
                    break;
                case TimesheetResolution.TwentyMinutes:
                    hrs = HoursResolutions.TwentyMinutes;
                    break;
                case TimesheetResolution.ThirtyMinutes:
                    hrs = HoursResolutions.ThirtyMinutes;
                    break;
                case TimesheetResolution.OneHour:
                    hrs = HoursResolutions.OneHour;
                    break;
                case TimesheetResolution.TwoHours:
                    hrs = HoursResolutions.TwoHours;
                    break;
                case TimesheetResolution.ThreeHours:
                    hrs = HoursResolutions.ThreeHours;
                    break;
            }
            return hrs;
        }
        /// <summary>
        /// Maps from HoursResolution value to equivcalent TimesheetResolution value
        /// </summary>
        /// <param name="resolution">is the HourResolution value to be converted</param>
        /// <returns>is the TimesheetResolution value</returns>
        public TimesheetResolution FromHoursResolution(HoursResolutions resolution)
        {
            // Values not listed below map to OneMinute.
            TimesheetResolution res = TimesheetResolution.OneMinute;
            switch (resolution)
            {
                case HoursResolutions.OneMinute:
                    res = TimesheetResolution.OneMinute;
                    break;
                case HoursResolutions.FiveMinutes:
                    res = TimesheetResolution.FiveMinutes;
                    break;
                case HoursResolutions.SixMinutes:
                    res = TimesheetResolution.SixMinutes;
                    break;
                case HoursResolutions.TenMinutes:
                    res = TimesheetResolution.TenMinutes;
                    break;
                case HoursResolutions.FifteenMinutes:
                    res = TimesheetResolution.FifteenMinutes;
                    break;
                case HoursResolutions.TwentyMinutes:
                    res = TimesheetResolution.TwentyMinutes;
                    break;
                case HoursResolutions.ThirtyMinutes:
                    res = TimesheetResolution.ThirtyMinutes;
                    break;
                case HoursResolutions.OneHour:
                    res = TimesheetResolution.OneHour;
                    break;
                case HoursResolutions.TwoHours:
                    res = TimesheetResolution.TwoHours;
                    break;
                case HoursResolutions.ThreeHours:
                    res = TimesheetResolution.ThreeHours;
                    break;
            }
            return res;
        }
        /// <summary>
        /// Saves the cuurently chosen resolutuion value to the XML config file. 
        /// </summary>
        /// <returns>returns true if value is successfully writeen to XML config file</returns>
        public bool SaveResolution()
        {
            // Stores the enum's integer value, which Initialize later reads back through its
            // numeric switch.
            CMSConfigurationSettings.AppSettings[RESOLUTION_CONFIG_KEY] = ((int)baseResolution).ToString("D");

            // The result of SaveDirty is returned as is; a false result is not otherwise handled.
            return CMSConfigurationSettings.AppSettings.SaveDirty();
        }
        /// <summary>
        /// Utility method for pretty-printing values from the TimesheetResolution enumeration.
        /// </summary>
        /// <param name="resolution">is a TimeResolutions value to be printed.</param>
        /// <returns>a string representation of the enumeration valu but with nicely spaced words.</returns>
        public string ToString(TimesheetResolution resolution)
        {
            // Puts a space before each capital letter, so "FifteenMinutes" becomes " Fifteen
            // Minutes".
            StringBuilder sb = new StringBuilder();
            string ns = resolution.ToString();
            for (int i = 0; i < ns.Length; i++)
            {
                char ch = ns[i];
                if (Char.IsUpper(ch))
                {
                    sb.Append(" ");
                }
                sb.Append(ch);
            }
            // Trim removes the leading space added before the first capital, leaving "Fifteen
            // Minutes".
            return sb.ToString().Trim();
        }
    }

}
