/*
 * Keeps a current background track and two more conditions for playing it: the ad pause flag held
 * in memory and the music switch read from local settings on each use. Every path that could start
 * music goes through PlayBKMusic, which logs the track only when all three allow it; sound effects
 * are logged per call when the effects switch is on.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 背景音乐和音效。开关存在本地设置里（UIData 的键）；没有声音设备，只记下状态并打印要播放的声音。
    /// </summary>
    public class AudioController : MonoBehaviour
    {
        public static AudioController Instance;

        private AudioName bkMusic = AudioName.None;
        // 广告期间暂停背景音乐
        private bool bkMusicPaused = false;

        void Awake()
        {
            // The last component to awake becomes Instance.
            Instance = this;
        }

        public bool IsMusicPause
        {
            get { return CommonUtil.GetBool(UIData.IS_MUSIC_PAUSED, false); }
            set
            {
                CommonUtil.SetBool(UIData.IS_MUSIC_PAUSED, value);
                // Turning music back on replays the current track at once.
                PlayBKMusic();
            }
        }

        public bool IsAudioPause
        {
            get { return CommonUtil.GetBool(UIData.IS_EFFECTS_PAUSED, false); }
            set { CommonUtil.SetBool(UIData.IS_EFFECTS_PAUSED, value); }
        }

        public void SetAudio(AudioName audioName, AudioState state)
        {
            if (state == AudioState.Play && !IsAudioPause)
            {
                Debug.Log("Audio: play " + audioName);
            }
        }

        /// <summary>
        /// 对局界面放对局音乐，其他菜单放主菜单音乐；同一首已在放时不重新开始
        /// </summary>
        public void SetBKMusic(MenuType type)
        {
            AudioName music = type == MenuType.GamePlay ? AudioName.Music_Game : AudioName.Music_Menu;
            if (music != bkMusic)
            {
                bkMusic = music;
                PlayBKMusic();
            }
        }

        public void PauseBKMusic()
        {
            // Does not call PlayBKMusic; nothing is logged until ResumeBkMusic.
            bkMusicPaused = true;
        }

        public void ResumeBkMusic()
        {
            bkMusicPaused = false;
            PlayBKMusic();
        }

        void PlayBKMusic()
        {
            if (bkMusic != AudioName.None && !bkMusicPaused && !IsMusicPause)
            {
                Debug.Log("Audio: music " + bkMusic);
            }
        }
    }
}
