/*
 * Ties three sliders to the Master Audio SFX, Music and Ambient buses. Moving a slider changes its
 * bus at once. Save also writes the values to the "audio" section of GlobalConfig, saves the radio
 * stations, reloads the player's own music and flushes the config. The view loads stored values
 * (falling back to the default settings, then to 1) and saves them straight back. Resetting copies
 * the defaults into GlobalConfig first and then runs the same load-and-save pass.
 */
using CS.Settings.INI;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using XInputDotNetPure;

namespace CS.GUI.Settings
{
    public class GUIAudioSettings : GUISettingsContent
    {
        private const string MusicVol = "musicVol";
        private const string SoundsVol = "soundsVol";
        private const string AmbientVol = "ambientVol";

        [SerializeField] private UnityEngine.UI.Slider soundsSlider;
        [SerializeField] private UnityEngine.UI.Slider musicSlider;
        [SerializeField] private UnityEngine.UI.Slider ambientSlider;
        [SerializeField] private Radio radio;
        [SerializeField] private GUIOptionsRadioInternet radioStations;
        [SerializeField] private GUIOptionsOwnMusic mp3Music;
        [SerializeField] private bool inScene = true;

        protected override void InitView()
        {
            base.InitView();
            soundsSlider.onValueChanged.AddListener(SetSoundsVolume);
            musicSlider.onValueChanged.AddListener(SetMusicVolume);
            ambientSlider.onValueChanged.AddListener(SetAmbientVolume);
            // The listeners are added first because setting a slider's value in Load fires
            // onValueChanged whenever the value differs, so loaded values reach the buses.
            LoadAndApply(); 
        }

        public void Load()
        {
            // Example: with no "sounds" key in GlobalConfig the default settings' value is used,
            // and with none there either the slider gets 1.
            soundsSlider.value = GlobalConfig.GetFloat("audio", "sounds", Constants.DefaultSettings.GetFloat("audio", "sounds", 1));
            musicSlider.value = GlobalConfig.GetFloat("audio", "music", Constants.DefaultSettings.GetFloat("audio", "music", 1));
            ambientSlider.value = GlobalConfig.GetFloat("audio", "ambient", Constants.DefaultSettings.GetFloat("audio", "ambient", 1));
        }

        public void LoadAndApply()
        {
            Load();
            // Saving right after loading sets every bus even when a slider value did not change
            // and no onValueChanged fired. It also writes fallback values into GlobalConfig.
            Save();
        }

        public override void Save()
        {
            SaveSoundsVolume(soundsSlider.value);
            SaveMusicVolume(musicSlider.value);
            SaveAmbientVolume(ambientSlider.value);
            radioStations.Save();
            mp3Music.LoadMusic();
            GlobalConfig.Save(true);
        }

        private void SetSoundsVolume(float vol)
        {
            MasterAudio.SetBusVolumeByName("[SFX]", vol);
        }

        private void SetMusicVolume(float vol)
        {
            // Music volume goes to MusicManager as well as to the bus.
            MusicManager.Me.UpdateVolume(vol);
            MasterAudio.SetBusVolumeByName("[Music]", vol);
        }

        private void SetAmbientVolume(float vol)
        {
            MasterAudio.SetBusVolumeByName("[Ambient]", vol);
        }

        private void SaveSoundsVolume(float vol)
        {
            GlobalConfig.SetFloat("audio", "sounds", vol);
            MasterAudio.SetBusVolumeByName("[SFX]", vol);
        }

        private void SaveMusicVolume(float vol)
        {
            GlobalConfig.SetFloat("audio", "music", vol);
            MusicManager.Me.UpdateVolume(vol);
            MasterAudio.SetBusVolumeByName("[Music]", vol);
        }

        private void SaveAmbientVolume(float vol)
        {
            GlobalConfig.SetFloat("audio", "ambient", vol);
            MasterAudio.SetBusVolumeByName("[Ambient]", vol);
        }

        public void ResetToDefault()
        {
            ApplyDefaultSettings();
        }

        private void ApplyDefaultSettings()
        {
            // The defaults must be copied into GlobalConfig before LoadAndApply, because Load
            // reads only from GlobalConfig.
            GlobalConfig.CopyFrom(Constants.DefaultSettings, "audio", "sounds");
            GlobalConfig.CopyFrom(Constants.DefaultSettings, "audio", "music");
            GlobalConfig.CopyFrom(Constants.DefaultSettings, "audio", "ambient");
            // LoadAndApply's Save then calls mp3Music.LoadMusic, so the own-music defaults set
            // here are loaded in the same pass.
            mp3Music.ReturnToDefault();
            LoadAndApply();
        }
    }
}
