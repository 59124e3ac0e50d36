/*
 * Keeps a stored sound on/off preference and applies it as the global listener volume. Initialize
 * reads the stored flag and reapplies it through the setter. It then registers with SystemManager
 * so that pausing mutes audio and resuming restores the saved choice. SystemManager's Initialize
 * must have run first, because its callback lists are created there.
 */
using UnityEngine;
using PelbeLor.Library.Unity;


namespace PelbeLor
{
    public class OptionManager : TMonoSingleton<OptionManager>
    {
        private const string m_kSoundEnableKey = "SoundEnable";

        private bool m_soundEnable = true;


        public OptionManager()
        {
        }


        public bool SoundEnable
        {
            get { return m_soundEnable; }
            set {
                m_soundEnable = value;

                AudioListener.volume = m_soundEnable ? 1 : 0;

                PlayerPrefs.SetInt(m_kSoundEnableKey, m_soundEnable ? 1 : 0);
            }
        }


        public override void Initialize()
        {
            // When the key is missing the default is 1, so sound starts enabled on the first run.
            m_soundEnable = 1 == PlayerPrefs.GetInt(m_kSoundEnableKey, 1);

            SoundEnable = m_soundEnable;

            SystemManager.Instance.SetOnUpdatePauseCallback(OnPause);
            SystemManager.Instance.SetOnUpdateResumeCallback(OnResume);
        }


        public void ToggleSound()
        {
            SoundEnable = !SoundEnable;
        }

        public void OnPause()
        {
            // Only the volume is muted here; m_soundEnable keeps the preference, so OnResume can
            // restore it.
            AudioListener.volume = 0;
        }

        public void OnResume()
        {
            SoundEnable = m_soundEnable;
        }
    }
}
