using UnityEngine;

public class SoundObject
{
	private SoundManager.SOUND_KIND m_SoundKind;		//サウンド種別
	private GameObject m_Object;						//サウンドオブジェクト
	private AudioSource m_AudioSource;							//オーディオソース

	public enum STATE
	{
		READY,		//何もしていない準備状態
		FADE_IN,	//フェードイン
		PLAY,		//再生
		FADE_OUT,	//フェードアウト
		PAUSE,		//ポーズ状態
		FADE2_OUT,	//フェードアウトして次のサウンドを流す
		NUM			//状態数
	}

	private STATE m_State;								//状態
	private STATE m_PrevState;							//直前の状態
	private float m_Volume;									//音量
	private float m_VolumeMax;								//音量最大値
	private float m_FadeTimeMax;							//フェードにかかる全体時間
	private float m_FadeTime;								//フェードにかかる残り時間
	private AudioClip m_Fade2Clip;							//フェードアウト中に再生するサウンド
	private float m_Fade2Volume;							//フェードアウト後に再生するサウンドの音量

	public SoundObject()
	{
		Clear();
	}

	/// <summary>
	/// サウンドリストの初期化
	/// </summary>
	public void Clear()
	{
		// NUM marks "no kind", so a cleared object matches no real kind in Stop.
		m_SoundKind = SoundManager.SOUND_KIND.NUM;
		m_Object = null;
		m_AudioSource = null;
		m_State = STATE.READY;
		m_PrevState = STATE.READY;
		m_Volume = m_VolumeMax = 0.0f;
		m_FadeTime = m_FadeTimeMax = 0.0f;
		m_Fade2Clip = null;
	}

	/// <summary>
	/// オブジェクトのセット
	/// </summary>
	/// <param name="obj"></param>
	public bool Init(GameObject obj)
	{
		//準備状態じゃないのでfalse
		if (this.m_State != STATE.READY)
		{
			return false;
		}
		//オブジェクトが無いのでfalse
		if (obj == null)
		{
			return false;
		}
		// A copy of the prefab is made; Release destroys this copy and never touches the prefab.
		m_Object = (GameObject)Object.Instantiate(obj);
		//実体化できないのでfalse
		if (m_Object == null)
		{
			return false;
		}
		//サウンドソースが実体化できないのでfalse
		m_AudioSource = m_Object.GetComponent<AudioSource>();
		if (m_AudioSource == null)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// リストの廃棄
	/// </summary>
	public void Release()
	{
		Object.Destroy(m_Object);
		Clear();
	}

	/// <summary>
	/// ハンドルの取得
	/// </summary>
	/// <returns></returns>
	public int GetHandle()
	{
		// 0 is returned for an object that is not loaded; after Release the handle of the old
		// sound is gone.
		if (m_Object == null)
		{
			return 0;
		}
		return m_Object.GetInstanceID();
	}

	/// <summary>
	/// ポーズの実行
	/// </summary>
	/// <param name="flg"></param>
	public void Pause(bool flg)
	{
		//ポーズする
		if(flg == true)
		{
			//現在何も読み込んでいない
			if (IsReady())
			{
				return;
			}
			//BGMとENVの場合は消さない
			if (m_SoundKind == SoundManager.SOUND_KIND.BGM || m_SoundKind == SoundManager.SOUND_KIND.ENV)
			{
				//再生中ならポーズする前の状態を覚えて一旦停止させる
				if (m_AudioSource.isPlaying)
				{
					// m_PrevState is saved only when the source is playing. Otherwise the resume
					// goes back to whatever m_PrevState still holds, which is READY after Clear.
					m_PrevState = m_State;
					m_AudioSource.Pause();
				}
				//ポーズ状態に設定
				this.SetState(STATE.PAUSE);
			}
			//SEのときは消す
			if (m_SoundKind == SoundManager.SOUND_KIND.SE)
			{
				// Effects are not resumable, so pausing frees them outright; after this the object
				// is READY and unpause does nothing.
				Release();
			}
		}
		//ポーズしている状態からもどす
		else
		{
			//ポーズ中の状態ではない
			if (m_State != STATE.PAUSE)
			{
				return;
			}
			//BGMとENVの場合
			if (m_SoundKind == SoundManager.SOUND_KIND.BGM || m_SoundKind == SoundManager.SOUND_KIND.ENV)
			{
				//再生できる状態ならポーズ前の状態に戻す
				if (!m_AudioSource.isPlaying)
				{
					m_AudioSource.Play();
					this.SetState(m_PrevState);
					// The saved state is reset so a later pause that finds the source stopped
					// cannot restore a stale state.
					m_PrevState = STATE.READY;
				}
			}
		}
	}

	/// <summary>
	/// 何も読み込んでいないか？
	/// </summary>
	/// <returns></returns>
	public bool IsReady()
	{
		if (m_State == STATE.READY)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// SOUNDKINDが一致しているか？
	/// </summary>
	/// <param name="kind"></param>
	/// <returns></returns>
	public bool IsSounKind(SoundManager.SOUND_KIND kind)
	{
		//種類が一致している
		if (m_SoundKind == kind)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// サウンドの名前が一致しているか
	/// </summary>
	/// <param name="str"></param>
	/// <returns></returns>
	public bool IsSoundName(string str)
	{
		//何も読み込んでいない
		if (IsReady())
		{
			return false;
		}
		//サウンドが異なる
		if(m_AudioSource.clip.name != str)
		{
			return false;
		}
		//サウンドが一致している
		return true;
	}

	/// <summary>
	/// サウンドが再生中か？
	/// </summary>
	/// <param name="str"></param>
	/// <returns></returns>
	public bool IsPlayCheck(string str)
	{
		//何も読み込んでいないので再生もしてない
		if (IsReady())
		{
			return false;
		}
		//現在の再生サウンドが一致
		if (m_AudioSource.clip.name == str)
		{
			return true;
		}
		//遷移予定のサウンドが一致
		if ((m_Fade2Clip != null) && m_Fade2Clip.name == str)
		{
			return true;
		}
		//一致しない
		return false;
	}

	/// <summary>
	/// サウンドの再生
	/// </summary>
	/// <param name="kind"></param>
	/// <param name="clip"></param>
	/// <param name="fadeTime"></param>
	/// <param name="volume"></param>
	/// <param name="loop"></param>
	/// <returns></returns>
	public bool Play(SoundManager.SOUND_KIND kind, AudioClip clip, float fadeTime, float volume, bool loop)
	{
		m_SoundKind = kind;			//サウンド種別
		m_FadeTime = fadeTime;		//フェード時間
		m_FadeTimeMax = m_FadeTime;	//フェード時間
		m_VolumeMax = volume;		//ボリューム最大値
		m_Volume = m_VolumeMax;		//現在のボリューム
		m_AudioSource.clip = clip;	//クリップのセット
		m_AudioSource.volume = m_Volume; //ボリューム
		m_AudioSource.loop = loop;	//ループ指定
		//再生状態にする
		SetState(STATE.PLAY);
		//フェードインする場合
		if(m_FadeTime > 0.0f)
		{
			//フェードイン用ボリューム
			m_AudioSource.volume = 0.0f;
			//フェードイン状態にする
			SetState(STATE.FADE_IN);
		}
		//再生
		m_AudioSource.Play();
		//成功
		return true;
	}

	/// <summary>
	/// サウンドの停止
	/// </summary>
	/// <param name="kind"></param>
	/// <param name="fadeTime"></param>
	/// <returns></returns>
	public bool Stop(SoundManager.SOUND_KIND kind, float fadeTime)
	{
		//読み込んでいない状態では停止できない
		if (IsReady())
		{
			return false;
		}
		//サウンド種別が一致していない
		if (!IsSounKind(kind))
		{
			return false;
		}
		//フェードアウト設定が無いのでそのまま抹消
		if (fadeTime <= 0.0f)
		{
			Release();
			return true;
		}
		m_FadeTime = fadeTime;
		m_FadeTimeMax = m_FadeTime;
		// The fade-out starts from the current volume, so stopping partway through a fade-in does
		// not jump up to full volume first.
		m_VolumeMax = m_Volume;
		SetState(STATE.FADE_OUT);
		return true;
	}

	/// <summary>
	/// BGMのフェードアウト中にサウンドの切り替えをする
	/// </summary>
	/// <param name="clip"></param>
	/// <param name="fadeTime"></param>
	/// <param name="volume"></param>
	/// <returns></returns>
	public bool Fade2BGM(AudioClip clip, float fadeTime, float volume)
	{
		//フェード時間がないので即切り替え
		if (fadeTime <= 0.0f)
		{
			// The slot's own source switches to the new clip.
			this.Play(SoundManager.SOUND_KIND.BGM, clip, fadeTime, volume, true);
			return true;
		}
		//BGM以外を流している場合はそのまま切り替えて流す
		if (!IsSounKind(SoundManager.SOUND_KIND.BGM))
		{
			this.Play(SoundManager.SOUND_KIND.BGM, clip, fadeTime, volume, true);
			return true;
		}
		m_FadeTime = fadeTime;
		m_FadeTimeMax = m_FadeTime;
		m_VolumeMax = m_Volume;
		m_Fade2Volume = volume;
		m_Fade2Clip = clip;
		SetState(STATE.FADE2_OUT);
		return true;
	}

	/// <summary>
	/// ENVのフェードアウト中にサウンドの切り替えをする
	/// </summary>
	/// <param name="clip"></param>
	/// <param name="fadeTime"></param>
	/// <param name="volume"></param>
	/// <returns></returns>
	public bool Fade2ENV(AudioClip clip, float fadeTime, float volume)
	{
		//フェード時間がないので即切り替え
		if (fadeTime <= 0.0f)
		{
			Play(SoundManager.SOUND_KIND.ENV, clip, fadeTime, volume, true);
			return true;
		}
		//ENV以外を流している場合はそのまま切り替えて流す
		if (!IsSounKind(SoundManager.SOUND_KIND.ENV))
		{
			this.Play(SoundManager.SOUND_KIND.ENV, clip, fadeTime, volume, true);
			return true;
		}
		//現在フェードアウト中
		if (this.m_State == STATE.FADE2_OUT)
		{
			//フェード後のクリップを更新
			m_Fade2Clip = clip;
			return true;
		}
		m_FadeTime = fadeTime;
		m_FadeTimeMax = m_FadeTime;
		m_VolumeMax = m_Volume;
		m_Fade2Volume = volume;
		m_Fade2Clip = clip;
		SetState(STATE.FADE2_OUT);
		return true;
	}

	/// <summary>
	/// 実行
	/// </summary>
	public void Update()
	{
		switch (m_State)
		{
			case STATE.FADE_IN:
				this.ExecFadeIn();
				break;
			case STATE.PLAY:
				this.ExecPlay();
				break;
			case STATE.FADE_OUT:
				this.ExecFadeOut();
				break;
			case STATE.FADE2_OUT:
				this.ExecFade2Out();
				break;
		}
	}

	/// <summary>
	/// サウンドが最後まで流れたかを確認する
	/// </summary>
	private bool CheckSound()
	{
		//ループしていない且つ再生していないので破棄
		if (!m_AudioSource.loop && !m_AudioSource.isPlaying)
		{
			Release();
			return true;
		}
		return false;
	}

	/// <summary>
	/// フェードイン
	/// </summary>
	private void ExecFadeIn()
	{
		if (CheckSound())
		{
			return;
		}
		m_FadeTime -= Time.deltaTime;
		// The clamp keeps the volume ratio within 0 to 1 when the frame delta overshoots the time
		// left.
		if (m_FadeTime < 0.0f)
		{
			m_FadeTime = 0.0f;
		}
		// Volume ramps linearly from 0 to m_VolumeMax; with a 2.0 s fade and 0.5 s remaining, tmp
		// is (2.0-0.5)/2.0 = 0.75. m_FadeTimeMax is never zero here, because FADE_IN is only
		// entered when the fade time is above zero.
		float tmp = (m_FadeTimeMax - m_FadeTime) / m_FadeTimeMax;
		m_Volume = m_VolumeMax * tmp;
		m_AudioSource.volume = m_Volume;
		//フェードがもう無い場合は再生状態にする
		if (m_FadeTime <= 0.0f)
		{
			this.SetState(STATE.PLAY);
		}
	}

	/// <summary>
	/// 再生中
	/// </summary>
	private void ExecPlay()
	{
		if (CheckSound())
		{
			return;
		}
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	private void ExecFadeOut()
	{
		if (CheckSound())
		{
			return;
		}
		m_FadeTime -= Time.deltaTime;
		if (m_FadeTime < 0.0f)
		{
			m_FadeTime = 0.0f;
		}
		// Volume ramps linearly from m_VolumeMax down to 0; with a 2.0 s fade and 0.5 s remaining,
		// tmp is 0.25. Stop sets m_VolumeMax to the current volume, so the fade starts from the
		// level actually playing.
		float tmp = m_FadeTime / m_FadeTimeMax;
		m_Volume = m_VolumeMax * tmp;
		m_AudioSource.volume = m_Volume;
		//フェードが無い場合は破棄
		if (m_FadeTime <= 0.0f)
		{
			Release();
		}
	}

	/// <summary>
	/// フェードアウト（2）(フェードアウト後次のサウンドへ移行)
	/// </summary>
	private void ExecFade2Out()
	{
		if (CheckSound())
		{
			return;
		}
		m_FadeTime -= Time.deltaTime;
		if (m_FadeTime < 0.0f)
		{
			m_FadeTime = 0.0f;
		}
		// The fade-out starts from the volume that was playing; the next track keeps its own
		// volume in m_Fade2Volume.
		float tmp = m_FadeTime / m_FadeTimeMax;
		m_Volume = m_VolumeMax * tmp;
		m_AudioSource.volume = m_Volume;
		//フェードが無い場合は次のサウンドを起こし無い場合は破棄
		if (m_FadeTime <= 0.0f)
		{
			// The next clip reuses the same fade length for its fade-in. Play always returns true,
			// so the Release branch is never taken.
			if (!Play(m_SoundKind, m_Fade2Clip, m_FadeTimeMax, m_Fade2Volume,true))
			{
				Release();
			}
		}
	}

	/// <summary>
	/// ステータスのセット
	/// </summary>
	/// <param name="state"></param>
	private void SetState(STATE state)
	{
		m_State = state;
	}

	public void SetKind()
	{
	}

}
