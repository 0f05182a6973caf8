/*
 * Plays one background track with fade-in and fade-out, plus any number of one-shot or looping
 * sound effects, all parented under a root object made in _Initialize. Background music uses two
 * slots: m_currBGM holds the track that is sounding or fading, and m_newBGM a loaded track waiting
 * to start. A waiting track starts only after the current one has faded out, stopped and been
 * released on a later Tick. Sound effects are tracked by integer ID and released by Tick once they
 * stop playing, and wrappers are taken from and returned to a pool.
 */
using System.Collections.Generic;
using cs;
using UnityEngine;
using UnityEngine.Events;

namespace cs
{
    public class AudioManager : Singleton<AudioManager>, IUpdate
    {
        enum EAudioState
        {
            Invalid = -1,
            FadeIn = 0,
            FadeOut = 1,
            Playing = 2,
            Stopped = 3,
        }

        /// <summary>
        /// Wraps one loaded audio instance; targetVolume and state are used only for background
        /// music.
        /// </summary>
        class AudioObj
        {
            //--------------------
            public AssetObj                 asset;
            public AudioSource              audio;
            public float                    targetVolume;
            public EAudioState              state = EAudioState.Invalid;
        }
        //---------------------------------------------------------------------
        private GameObject                  m_objRoot;
        /// <summary>
        /// At most one track sounds as background music, and at most one more waits in m_newBGM.
        /// </summary>
        private AudioObj                    m_currBGM;
        private AudioObj                    m_newBGM;

        private Dictionary<int,AudioObj>    m_dictPlayingAudios = new Dictionary<int, AudioObj>();
        private ObjectPool<AudioObj>        m_objPool = new ObjectPool<AudioObj>(null, null, null);

        /// <summary>
        /// Volume units per unit of a_fElapsed in Tick; fading from 0 to a target of 1.0 takes 4
        /// units.
        /// </summary>
        private float                       m_fVolumeChangeSpeed = 0.25f;
        private bool                        m_bBGMEnabled = true;
        //---------------------------------------------------------------------
        public bool BGMEnabled
        {
            get
            {
                return m_bBGMEnabled;
            }
            set
            {
                // Disabling fades out the current track and drops any waiting one; enabling starts
                // nothing by itself.
                m_bBGMEnabled = value;
                if(!m_bBGMEnabled)
                {
                    StopBGM();
                }
            }
        }

        //---------------------------------------------------------------------
        public void PlayBGM(string a_strPath, bool a_bLoop = true, float a_fVolume = 1.0f)
        {
            if(!BGMEnabled)
            {
                return ;
            }

            if(m_currBGM != null)
            {
                // Asking again for a track that is fading in or playing keeps it; if that track is
                // fading out, a fresh instance is loaded and queued.
                if(m_currBGM.asset.path == a_strPath && (m_currBGM.state == EAudioState.FadeIn || m_currBGM.state == EAudioState.Playing))
                {
                    return;
                }
            }

            // Any waiting track is discarded, so the newest request wins.
            StopBGM();

            AssetObj  assetObj = Singleton<AssetManager>.Get().CreateObject(a_strPath, typeof(GameObject), true, false);
            if (assetObj.LoadState == EAssetLoadState.Done)
            {
                GameObject audioObj = assetObj.gameObject;
                audioObj.SetActive(true);
                audioObj.transform.SetParent(m_objRoot.transform, false);
                AudioSource    audioSrc = audioObj.GetComponent<AudioSource>();
                audioSrc.loop = a_bLoop;
                // Starts silent; the fade-in in Tick raises it to a_fVolume.
                audioSrc.volume = 0.0f;
                
                m_newBGM = m_objPool.Get();
                m_newBGM.asset = assetObj;
                m_newBGM.audio = audioSrc;
                m_newBGM.targetVolume = a_fVolume;
                m_newBGM.state = EAudioState.Invalid;

                // Plays at once only when no current track is left; otherwise it waits until Tick
                // has released the fading one.
                _TryPlayNewBGM();
            }
            else
            {
                // On a failed load the object is released and nothing is queued.
                Singleton<AssetManager>.Get().DestroyObject(assetObj);
            }
        }

        //---------------------------------------------------------------------
        public void StopBGM()
        {
            if(m_currBGM != null)
            {
                // Only a track that is still sounding is faded out; one already fading out or
                // stopped is left alone.
                if (m_currBGM.state == EAudioState.FadeIn || m_currBGM.state == EAudioState.Playing)
                {
                    m_currBGM.state = EAudioState.FadeOut;
                    m_currBGM.targetVolume = 0.0f;
                }
            }
            if(m_newBGM != null)
            {
                Singleton<AssetManager>.Get().DestroyObject(m_newBGM.asset);
                m_objPool.Release(m_newBGM);
                m_newBGM = null;
            }
        }

        //---------------------------------------------------------------------
        public int PlayAudio(string a_strPath, bool a_bLoop = false, float a_fVolume = 1.0f)
        {
            AssetObj assetObj = Singleton<AssetManager>.Get().CreateObject(a_strPath, typeof(GameObject), true, false);
            if (assetObj.LoadState == EAssetLoadState.Done)
            {
                GameObject audioObj = assetObj.gameObject;
                audioObj.SetActive(true);
                audioObj.transform.SetParent(m_objRoot.transform, false);
                AudioSource audioSrc = audioObj.GetComponent<AudioSource>();
                audioSrc.loop = a_bLoop;
                audioSrc.volume = a_fVolume;

                audioSrc.Play();

                // IDs start at 1, so the 0 returned on failure is never a valid ID.
                int nID = _GetValidID();
                AudioObj   newAudio = m_objPool.Get();
                newAudio.asset = assetObj;
                newAudio.audio = audioSrc;

                m_dictPlayingAudios.Add(nID, newAudio);

                return nID;
            }
            else
            {
                Singleton<AssetManager>.Get().DestroyObject(assetObj);
                return 0;
            }
        }

        //---------------------------------------------------------------------
        public void StopAudio(int a_nID)
        {
            
            // Unknown IDs, including 0 from a failed PlayAudio, are ignored.
            if(m_dictPlayingAudios.ContainsKey(a_nID))
            {
                AudioObj removeAudio = m_dictPlayingAudios[a_nID];
                removeAudio.audio.Stop();
                Singleton<AssetManager>.Get().DestroyObject(removeAudio.asset);
                m_dictPlayingAudios.Remove(a_nID);
            }
        }

        //---------------------------------------------------------------------
        public void Tick(float a_fElapsed)
        {
            if(m_currBGM != null)
            {
                if(m_currBGM.state == EAudioState.FadeIn)
                {
                    if(m_currBGM.audio.volume < m_currBGM.targetVolume)
                    {
                        m_currBGM.audio.volume += m_fVolumeChangeSpeed * a_fElapsed;
                    }

                    // Clamps any overshoot. Example: at speed 0.25 with elapsed 0.1, a volume of
                    // 0.99 with target 1.0 reaches 1.015 and is set to 1.0, and the track becomes
                    // Playing.
                    if (m_currBGM.audio.volume >= m_currBGM.targetVolume)
                    {
                        m_currBGM.audio.volume = m_currBGM.targetVolume;
                        m_currBGM.state = EAudioState.Playing;
                    }
                }
                else if (m_currBGM.state == EAudioState.FadeOut)
                {
                    if(m_currBGM.audio.volume > m_currBGM.targetVolume)
                    {
                        m_currBGM.audio.volume -= m_fVolumeChangeSpeed * a_fElapsed;
                    }

                    if(m_currBGM.audio.volume <= m_currBGM.targetVolume)
                    {
                        m_currBGM.audio.volume = m_currBGM.targetVolume;
                        m_currBGM.audio.Stop();
                        m_currBGM.state = EAudioState.Stopped;
                    }
                }
                else if (m_currBGM.state == EAudioState.Stopped)
                {
                    // The stop is handled on the following Tick: the object is destroyed and
                    // released, and only then is the waiting track promoted.
                    Singleton<AssetManager>.Get().DestroyObject(m_currBGM.asset);
                    m_objPool.Release(m_currBGM);
                    m_currBGM = null;
                    _TryPlayNewBGM();
                }
            }

            // Keys are collected first because removing from a Dictionary while enumerating it
            // invalidates the enumerator. A looping effect keeps isPlaying true and stays until
            // StopAudio.
            List<int> arrFinishedAudios = ListPool<int>.Get();

            Dictionary<int, AudioObj>.Enumerator it = m_dictPlayingAudios.GetEnumerator();
            while(it.MoveNext())
            {
                AudioObj audio = it.Current.Value;
                if(!audio.audio.isPlaying)
                {
                    arrFinishedAudios.Add(it.Current.Key);
                }
            }

            for(int n = 0;n < arrFinishedAudios.Count;++n)
            {
                int nKey = arrFinishedAudios[n];
                AudioObj removeAudio = m_dictPlayingAudios[nKey];
                removeAudio.audio.Stop();
                Singleton<AssetManager>.Get().DestroyObject(removeAudio.asset);
                m_dictPlayingAudios.Remove(nKey);
                m_objPool.Release(removeAudio);
            }

            ListPool<int>.Release(arrFinishedAudios);
        }

        //---------------------------------------------------------------------
        protected int _GetValidID()
        {
            // Example: with IDs 1, 2 and 4 in use this returns 3; freed IDs are reused.
            int nID = 1;
            while(m_dictPlayingAudios.ContainsKey(nID))
            {
                ++nID;
            }
            return nID;
        }

        //---------------------------------------------------------------------
        protected void _TryPlayNewBGM()
        {
            if(m_currBGM == null && m_newBGM != null)
            {
                m_currBGM = m_newBGM;
                m_currBGM.audio.Play();
                // Volume is reset to 0 so the fade-in in Tick starts from silence.
                m_currBGM.audio.volume = 0.0f;

                m_currBGM.state = EAudioState.FadeIn;
                m_newBGM = null;
            }
        }

        //---------------------------------------------------------------------
        protected override void _Clear()
        {
            if(m_objRoot != null)
            {
                // Destroying the root also destroys the audio objects parented under it; the asset
                // handles of the effects are then released.
                GameObject.Destroy(m_objRoot);
                m_objRoot = null;
            }

            var it = m_dictPlayingAudios.GetEnumerator();
            while(it.MoveNext())
            {
                AudioObj audioObj = it.Current.Value;
                Singleton<AssetManager>.Get().DestroyObject(audioObj.asset);
            }
            m_dictPlayingAudios.Clear();
            m_objPool.Clear();
        }

        //---------------------------------------------------------------------
        protected override void _Initialize()
        {
            if(m_objRoot == null)
            {
                // The root is created once and reused on later initializations.
                m_objRoot = new GameObject("Audios");
            }
        }
    }
}
