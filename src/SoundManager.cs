/*
 * Plays background music through ANAMusic and short effects through AudioCenter. Init reads a
 * sound table into a name-to-id map and starts loading the music; the load callback Loaded sets
 * the music to loop and calls PlayBGM. PauseBGMandPlayBGM drops the music to a minimum volume for
 * a wait, then Update fades it back to the playing volume. The flags pauseAndPlay, resume and
 * waiting carry that sequence between calls and frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class SoundManager : Singleton<SoundManager>
{
    AudioSource bgmAudioSource;
    bool isBGMLoaded = false;

    AudioSource effectAudioSource;

    Dictionary<string, int> lstSound = new Dictionary<string, int>();
    string bgmName = "BGM";
    int bgmID = -1;
    int bgmStreamID = -1;

    bool isBGMPlay = false;
    const float bgmVolume = 0.7f;	// the playing volume

    float currTime;
    bool resume;
    float bgmWaitTime;
    bool pauseAndPlay;
    bool waiting;

    bool init;

    void Awake()
    {
        gameObject.AddComponent<AudioCenter>();
    }

    public void Init()
    {
        // The init guard makes the table and the music load only once per manager.
        if (!init) {
            if (!LoadSoundTable()) {
                Debug.Log("sound table load error");
                return;
            }
            init = true;

            ANAMusic.load("Resources/Sounds/BGM.mp3", false, true, Loaded, false);

            effectAudioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    void Loaded(int musicID)
    {
        bgmID = musicID;
        isBGMLoaded = true;

        ANAMusic.setLooping(bgmID, true);
        ANAMusic.setPlayInBackground(bgmID, true);

        // Playback starts only here, once the music has loaded; earlier PlayBGM calls do nothing
        // while bgmID is still -1.
        PlayBGM();
    }

    // table에서 일단, 로딩을 해주고... 그래야지 sound이름으로 playSound할 수 있음.
    // 로딩해주지 않으면 안됨.
    bool LoadSoundTable()
    {
        string fileName = "Tables/sound table";

        TextAsset tableTxt = (TextAsset)Resources.Load(fileName);

        MemoryStream stream = new MemoryStream(tableTxt.bytes);
        StreamReader reader = new StreamReader(stream);
        // Each line holds one file path. Quotes are stripped and the file name without extension
        // becomes the key, so a/b.wav is stored under b. The first line with a comma ends the
        // read.
        while (!reader.EndOfStream) {
            string input = reader.ReadLine();
            input = input.Replace("\"", string.Empty);
            string[] split = input.Split(',');

            if (split.Length == 1) {
                fileName = Path.GetFileNameWithoutExtension(split[0]);

                int id = AudioCenter.loadSound(fileName);

                // Dictionary.Add throws if two lines share a file name.
                lstSound.Add(fileName, id);
            } else {
                break;
            }
        }
        reader.Close();
        stream.Close();
        Resources.UnloadAsset(tableTxt);

        return true;
    }

    public void PlayBGM()
    {
        // Returns when music is off in settings, before Init, when already playing, or during a
        // pause-and-play wait; isBGMPlay is set only once the music has loaded.
        if (!Record.GetBGM()) return;

        if (!init) return;

        if (isBGMPlay) return;

        if (!pauseAndPlay) {
            if (bgmID >= 0) {
                if (isBGMLoaded) {

                    if (!ANAMusic.isPlaying(bgmID)) {
                        ANAMusic.play(bgmID, null);
                        ANAMusic.setVolume(bgmID, bgmVolume, -1);
                    }

                    isBGMPlay = true;
                }
            }
        }
    }

    public void PauseBGM()
    {
        if (isBGMPlay) {
            if (bgmID >= 0) {
                if (isBGMLoaded) {
                    if (ANAMusic.isPlaying(bgmID)) {
                        ANAMusic.pause(bgmID);
                    }
                }
            }
            // Clearing the wait and fade state lets the next PlayBGM run and set the playing
            // volume.
            isBGMPlay = false;
            pauseAndPlay = false;
            currTime = 0;
            resume = false;
        }
    }

    public void PauseBGMandPlayBGM(float _waitTime)
    {
        if (!Record.GetBGM()) return;

        bgmWaitTime = _waitTime;
        pauseAndPlay = true;
        // The music keeps playing at the minimum volume. waiting makes Update start the timer, and
        // resume lets the fade run once pauseAndPlay is cleared.
        resume = true;
        waiting = true;

        ANAMusic.setVolume(bgmID, GlobalDefine.bgmMinVolumeWhenEndGame, -1);
    }

    public void PlaySound(string soundName)
    {
        if (!Record.GetSound()) return;

        // Names missing from the table are ignored.
        if (lstSound.ContainsKey(soundName)) {
            int id = lstSound[soundName];
            AudioCenter.playSound(id);
        }
    }

    void Update()
    {
        // waiting is cleared inside the coroutine, so each call starts only one coroutine instead
        // of one per frame; an earlier wait is stopped, so the time counts from the latest call.
        if (pauseAndPlay && waiting) {
            StopAllCoroutines();
            StartCoroutine(PauseAndPlay());
        }

        // The fade starts only after the wait ends and lasts GlobalDefine.bgmResumeTime seconds.
        if (resume && !pauseAndPlay) {
            currTime += Time.deltaTime;

            float v = 0;
            if (currTime > GlobalDefine.bgmResumeTime) {
                currTime = 0;
                v = 1;
                resume = false;
            } else {
                v = currTime / GlobalDefine.bgmResumeTime;
            }

            // Linear fade from the minimum to the playing volume: with a minimum of 0.2 and v of 0.5,
            // the volume is 0.45.
            float w = GlobalDefine.bgmMinVolumeWhenEndGame + (bgmVolume - GlobalDefine.bgmMinVolumeWhenEndGame) * v;

            ANAMusic.setVolume(bgmID, w, -1);
        }
    }

    IEnumerator PauseAndPlay()
    {
        waiting = false;

        yield return new WaitForSeconds(bgmWaitTime);

        if (pauseAndPlay) {
            pauseAndPlay = false;
        }
    }

    void OnDestroy()
    {
        // Frees every effect loaded from the table, and the music once it has loaded.
        foreach (int id in lstSound.Values) {
            AudioCenter.unloadSound(id);
        }

        if (bgmID >= 0 && isBGMLoaded) {
            ANAMusic.release(bgmID);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Music pauses when the app goes to the background and resumes on return, subject to
        // PlayBGM's guards.
        if (pauseStatus) {
            PauseBGM();
        } else {
            PlayBGM();
        }
    }
}
