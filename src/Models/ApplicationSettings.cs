/*
 * Holds the add-in's meeting settings in one eagerly created singleton. On first use of the type,
 * the constructor loads Settings.json if it exists, otherwise it fills a new Settings from the
 * static defaults. UpdateSettings later copies a caller's Settings into those static defaults and
 * makes it the current object; nothing shown here writes the file back.
 */
using QuaroTro.Enums;
using Newtonsoft.Json;
using System;
using System.IO;

namespace QuaroTro.Models
{
    public class ApplicationSettings
    {
        /// <summary>
        /// Static defaults for a fresh Settings. Static initializers run in textual order, so these
        /// are set before _instance is built; moving _instance above them would build Settings from
        /// unset values.
        /// </summary>
        private static Audio audio = Audio.both;
        private static ApprovalType approvalType = ApprovalType.noRegistrationNeeded;
        private static RegistrationType? registrationType = RegistrationType.registerOnceAttendAny;
        private static AutoRecording autoRecording = AutoRecording.none;
        private static bool isUsePmi = false;
        private static bool isHostVideo = false;
        private static bool isParticipantVideo = false;
        private static bool isMuteUponEntry = false;
        private static bool isWaitingRoom = false;
        private static bool isCanJoinBeforeHost = true;
        /// <summary>
        /// No initializer, so a fresh Settings gets null here until UpdateSettings supplies a
        /// value.
        /// </summary>
        private static ApprovedOrDeniedCountriesOrRegions approvedOrDeniedCountriesOrRegions;
        /// <summary>
        /// Relative path, so it resolves against the process's current directory, not the assembly
        /// folder.
        /// </summary>
        private const string SETTING_JSON_PATH = "Settings.json";
        /// <summary>
        /// Instance field, unlike the other defaults; it is copied into isDontShowAgain only when
        /// no file exists.
        /// </summary>
        public bool isDontShow = false;

        private ApplicationSettings()
        {
            InitSettings();
        }

        private String jsonAsString = String.Empty;

        private void InitSettings()
        {
            // A present file wins entirely: none of the static defaults are applied to the
            // deserialized object.
            if (!File.Exists(SETTING_JSON_PATH))
            {
                Settings = new Settings();
                Settings.IsUsePmi = isUsePmi;
                Settings.IsWaitingRoom = isWaitingRoom;
                Settings.IsHostVideo = isHostVideo;
                Settings.IsParticipantVideo = isParticipantVideo;
                Settings.IsMuteUponEntry = isMuteUponEntry;
                Settings.Audio = audio;
                Settings.ApprovalType = approvalType;
                Settings.RegistrationType = registrationType;
                Settings.AutoRecording = autoRecording;
                Settings.ApprovedOrDeniedCountriesOrRegions = approvedOrDeniedCountriesOrRegions;
                Settings.isDontShowAgain = isDontShow;
                Settings.IsCanJoinBeforeHost = isCanJoinBeforeHost;
            }
            else
            {
                jsonAsString = File.ReadAllText(SETTING_JSON_PATH);
                Settings = JsonConvert.DeserializeObject<Settings>(jsonAsString);
            }
        }


        /// <summary>
        /// Created during type initialization, so the file is read once; later edits to
        /// Settings.json are not picked up.
        /// </summary>
        private static readonly ApplicationSettings _instance =
                                    new ApplicationSettings();

        public static ApplicationSettings Instance
        {
            get { return _instance; }
        }

        public Settings Settings { get; set; }

        /// <summary>
        /// Copies the values into the static defaults, makes them the current Settings and returns
        /// them.
        /// </summary>
        internal Settings UpdateSettings(Settings settings)
        {
            isUsePmi = settings.IsUsePmi;
            isWaitingRoom = settings.IsWaitingRoom;
            isHostVideo = settings.IsHostVideo;
            isParticipantVideo = settings.IsParticipantVideo;
            isMuteUponEntry = settings.IsMuteUponEntry;
            audio = settings.Audio;
            approvalType = settings.ApprovalType;
            registrationType = settings.RegistrationType;
            autoRecording = settings.AutoRecording;
            approvedOrDeniedCountriesOrRegions = settings.ApprovedOrDeniedCountriesOrRegions;
            isDontShow = settings.isDontShowAgain;
            isCanJoinBeforeHost = settings.IsCanJoinBeforeHost;
            Settings = settings;

            return Settings;
        }
    }
}
