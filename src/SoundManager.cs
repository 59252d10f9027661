/*
 * Plays background music, ambient environment sounds and sound effects through a fixed pool of
 * sixteen SoundObject slots that all three kinds share. Clips are found by name in arrays copied
 * from ParamMan on first use. A free slot is then taken, initialised with that kind's source
 * object and started. BGM and ENV requests made while their category is disabled are remembered by
 * name and replayed by PauseAll(false). Slots advance only when Update runs, and Update also
 * applies the native pause state to the global listener.
 */
using UnityEngine;



public static class SoundManager {

	//=============================================================================
	//	定数宣言
	//=============================================================================
    public enum SOUND_KIND {
		SE =0,	
		BGM,
		ENV,
		NUM,
	};

    //=============================================================================
	//	参照用データ
	//=============================================================================
	public static AudioClip[]			g_BGM = null;
	public static AudioClip[]			g_SE  = null;
	public static AudioClip[]			g_ENV = null;
	/// <summary>
	/// Source objects given to SoundObject.Init for each kind; all three are read from ParamMan in
	/// the static constructor.
	/// </summary>
	public static GameObject			g_BGMSource		= null;	
	public static GameObject			g_SESource		= null;	
	public static GameObject			g_EnvSource		= null;	
	/// <summary>
	/// Default volumes that callers pass into the Play and Fade methods; PauseAll uses g_VolumeBGM
	/// and g_VolumeENV when it replays remembered sounds.
	/// </summary>
	public static float					g_VolumeBGM		= 1.0f;
	public static float					g_VolumeSE		= 1.0f;
	public static float					g_VolumeENV     = 1.0f;		
	//=============================================================================
	//	メンバ変数
	//=============================================================================
	static SoundObject[]				m_Object		= new SoundObject[ 16 ];
	/// <summary>
	/// Name of the last BGM requested while BGM was disabled. PauseAll(false) replays it and clears
	/// it once BGM is enabled again. m_LastENVName below works the same way for ENV.
	/// </summary>
	static string						m_LastBGMName	= "";
	static string						m_LastENVName	= "";

	//=============================================================================
	//	管理クラス
	//=============================================================================
	//	スタティックコンストラクタ
	//=============================================================================
	static SoundManager(){
		// Runs once, on the first access to any SoundManager member, so ParamMan.Get() must
		// already return its parameters by then; if this initializer throws, the type stays
		// unusable. Filling the pool first means every slot is non-null for the loops below.
		int i;
		for( i = 0; i < m_Object.Length; ++i ){
			m_Object[ i ] = new SoundObject();
		}
		g_BGMSource		= ParamMan.Get().BGMSource;		
		g_SESource		= ParamMan.Get().SESource;		
		g_EnvSource		= ParamMan.Get().ENVSource;		
		// Each clip list is copied element by element into a new array, so later replacements
		// inside ParamMan's arrays do not reach these lookups.
		AudioClip[] temp	= ParamMan.Get().BGMClip;
		g_BGM = new AudioClip[temp.Length];		
		for (int i2 = 0; i2 < temp.Length; ++i2)
		{
			g_BGM[i2] = temp[i2];		
        }
		temp	= ParamMan.Get().SEClip;
		g_SE = new AudioClip[temp.Length];		
		for (int i2 = 0; i2 < temp.Length; ++i2)
		{
			g_SE[i2] = temp[i2];
        }
		temp	= ParamMan.Get().ENVClip;
		g_ENV = new AudioClip[temp.Length];		
		for (int i2 = 0; i2 < temp.Length; ++i2)
		{
			g_ENV[i2] = temp[i2];
        }
		return;		
	}

	//=============================================================================
	//	更新
	//=============================================================================
	public static void Update(){
		// 一時停止
		if( Native.getSoundResume() == 0 ){
			// A zero from Native.getSoundResume() lets sound run; any other value pauses and mutes
			// the global AudioListener, re-applied on every call.
			AudioListener.pause = false;
			AudioListener.volume = 1.0f;
		}else{
			AudioListener.pause = true;
			AudioListener.volume = 0.0f;
		}

		//全部から作業中のものを更新して回る
		for( int i = 0; i < m_Object.Length; ++i ){
			// Every slot is updated, free or busy.
			m_Object[ i ].Update();
		}
		return;
	}
		
	//=============================================================================
	//	空きワークの検索
	//=============================================================================
	static SoundObject GetWork(){
		// Returns the first slot that reports IsReady, scanning from index 0, or null when all
		// sixteen are busy, which makes each Play method fail. Nothing is reserved here; the slot
		// is claimed by Init and Play.
		for( int i = 0; i < m_Object.Length; ++i ){
			if( m_Object[ i ].IsReady() == true ){
				return m_Object[ i ];
			}
		}
		return null;
	}

	//=============================================================================
	//	BGM配列検索
	//=============================================================================
	static int GetBGM( string str ){
		// Linear search by clip name that skips null entries. With duplicate names the lowest
		// index wins, and -1 means not found. GetSE and GetENV do the same over their own arrays.
		for( int i = 0; i < g_BGM.Length; ++i ){
			if( g_BGM[ i ] != null ){
				if( g_BGM[ i ].name == str ){
					return i;
				}
			}
		}
		return -1;
	}

	//=============================================================================
	//	SE配列検索
	//=============================================================================
	static int GetSE( string str ){
		for( int i = 0; i < g_SE.Length; ++i ){
			if( g_SE[ i ] != null ){
				if( g_SE[ i ].name == str ){
					return i;
				}
			}
		}
		return -1;
	}

	//=============================================================================
	//	ENV配列検索
	//=============================================================================
	static int GetENV( string str ){
		for( int i = 0; i < g_ENV.Length; ++i ){
			if( g_ENV[ i ] != null ){
				if( g_ENV[ i ].name == str ){
					return i;
				}
			}
		}
		return -1;
	}

	//=============================================================================
	//	BGM再生
	//=============================================================================
	public static bool PlayBGM( string str, float fadeTime, float volume ){
		int				handle		= -1;
		AudioClip		clip		= null;
		SoundObject		work		= null;
        // While BGM is disabled the name is only remembered, so PauseAll(false) can start it
        // later, and false is returned.
        bool enabled = Data.GetBgmEnable();
        if (enabled == false)
        {
            m_LastBGMName = str;
            return false;
        }
		// A name that CheckPlay finds already playing in any slot is not started a second time.
		if( CheckPlay( str ) == true ){
			return false;
		}

		//空きワークサーチ
		work = GetWork();
		if( work == null ){
			return false;
		}

		//BGMから配列番号取得
		handle = GetBGM( str );
		if( handle == -1 ){
			return false;
		}

		//"BGM_001"からオブジェクト検索
		clip	= g_BGM[ handle ];
		if( clip == null ){
			return false;
		}

		//データ持ち込みと初期化
		if( work.Init( g_BGMSource ) == false ){
			return false;
		}

		//再生
		if( work.Play( SOUND_KIND.BGM, clip, fadeTime, volume, true ) == false ){
			return false;
		}
		
		return true;
	}
		
	//=============================================================================
	//	BGMフェード
	//=============================================================================
	public static bool FadeBGM( string str, float fadeTime, float volume ){
		bool			bgm			= false;
		AudioClip		clip		= null;
		int				index		= -1;
        bool enabled = Data.GetBgmEnable();
        if (enabled == false)
        {
            m_LastBGMName = str;
            return false;
        }
		if( CheckPlay( str ) == true ){
			return false;
		}
		//BGMから配列番号取得
		index = GetBGM( str );
		if( index == -1 ){
			return false;
		}

		//配列番号から実体を調べる
		clip	= g_BGM[ index ];
		if( clip == null ){
			return false;
		}
		
		//作業中のBGMを検索
		for( int i = 0; i < m_Object.Length; ++i ){
			if( m_Object[ i ].IsSounKind( SOUND_KIND.BGM ) == true ){
				bgm = true;
				index = i;
				break;
			}
		}

		//フェード開始させる
		if( bgm == false ){
			PlayBGM( str, fadeTime, volume );
			return true;
		}
		// The new clip goes to the slot already playing BGM instead of taking a second slot.
		return m_Object[ index ].Fade2BGM( clip, fadeTime, volume );
	}
	//=============================================================================
	//	ENVフェード
	//=============================================================================
	public static bool FadeENV( string str, float fadeTime, float volume ){
		bool			env			= false;
		AudioClip		clip		= null;
		int				index		= -1;
        // Mirrors FadeBGM with the ENV enable flag, clip array and remembered name.
        bool enabled = Data.GetEnvEnable();
        if (enabled == false)
        {
            m_LastENVName = str;
            return false;
        }
		if( CheckPlay( str ) == true ){
			return false;
		}
		//ENVから配列番号取得
		index = GetENV( str );
		if( index == -1 ){
			return false;
		}

		//配列番号から実体を調べる
		clip	= g_ENV[ index ];
		if( clip == null ){
			return false;
		}
		
		//作業中のENVを検索
		for( int i = 0; i < m_Object.Length; ++i ){
			if( m_Object[ i ].IsSounKind( SOUND_KIND.ENV ) == true ){
				env = true;
				index = i;
				break;
			}
		}

		//フェード開始させる
		if( env == false ){
			PlayENV( str, fadeTime, volume );
			return true;
		}
		return m_Object[ index ].Fade2ENV( clip, fadeTime, volume );
	}

	//=============================================================================
	//	ENV再生
	//=============================================================================
	public static bool PlayENV( string str, float fadeTime, float volume ){
		int				handle		= -1;
		AudioClip		clip		= null;
		SoundObject		work		= null;
        bool enabled = Data.GetEnvEnable();
        if (enabled == false)
        {
            m_LastENVName = str;
            return false;
        }
		if( CheckPlay( str ) == true ){
			return false;
		}
		//空きワークサーチ
		work = GetWork();
		if( work == null ){
			return false;
		}

		//ENVから配列番号取得
		handle = GetENV( str );
		if( handle == -1 ){
			return false;
		}

		//名前からオブジェクト検索
		clip	= g_ENV[ handle ];
		if( clip == null ){
			return false;
		}

		//データ持ち込みと初期化
		if( work.Init( g_EnvSource ) == false ){
			return false;
		}

		//再生
		if( work.Play( SOUND_KIND.ENV, clip, fadeTime, volume, true ) == false ){
			return false;
		}
		
		return true;
	}

	//=============================================================================
	//	SE再生
	//=============================================================================
	public static int PlaySE( string str, float fadeTime, float volume, bool loop ){
		int				handle		= -1;
		AudioClip		clip		= null;
		SoundObject		work		= null;
        // Sound effects are not remembered while disabled; the request is dropped and 0 is
        // returned, as on every failure path below.
        bool enabled = Data.GetSEEnable();
        if (enabled == false)
        {
            return 0;
        }
		//空きワークサーチ
		work = GetWork();
		if( work == null ){
			return 0;
		}

		//SEからSE配列番号取得
		handle = GetSE( str );
		if( handle == -1 ){
			return 0;
		}

		//"SE_001"からオブジェクト検索
		clip	= g_SE[ handle ];
		if( clip == null ){
			return 0;
		}

		//データ持ち込みと初期化
		if( work.Init( g_SESource ) == false ){
			return 0;
		}

		for (int i = 0; i < m_Object.Length; ++i)
		{
			SoundObject obj = null;
			obj = m_Object[i];
			if (obj.IsReady() == true)
			{
				continue;
			}
			if (obj.IsSounKind(SOUND_KIND.SE) == false)
			{
				continue;
			}
		}

		//再生
		if( work.Play( SOUND_KIND.SE, clip, fadeTime, volume, loop  ) == false ){
			return 0;
		}
		
		//再生したワークのハンドルを返却
		return work.GetHandle();
	}

	//=============================================================================
	//	SE強制停止
	//=============================================================================
	public static bool StopSE( int handle ){
		SoundObject		obj		= null;
		//全部から作業中で、ハンドルの合致するものを返却
		for( int i = 0; i < m_Object.Length; ++i ){
			obj = m_Object[ i ];
			if( obj == null ){
				continue;
			}
			//ハンドルの合致するSEを強制停止
			if( obj.GetHandle() == handle ){
				obj.Stop( SOUND_KIND.SE, 0 );
				return true;
			}
		}
		return false;
	}
		
	//=============================================================================
	//	全一時停止
	//=============================================================================
	public static void PauseAll( bool flg ){
		// Every slot gets Pause(flg) before anything is replayed, so remembered sounds start after
		// the pool has resumed.
		for( int i = 0; i < m_Object.Length; ++i ){
			m_Object[ i ].Pause( flg );
		}
		// On resume, replays whatever was requested while the category was disabled, then clears
		// the stored names of the categories that are enabled; a disabled one keeps its name.
		if( flg == false ){
			if( m_LastBGMName != "" ){
				// BGM comes back through FadeBGM with zero fade, so it goes into a slot already
				// holding BGM if there is one, while ENV uses PlayENV and needs a free slot.
				FadeBGM( m_LastBGMName, 0, g_VolumeBGM );
			}
			if( Data.GetBgmEnable() ){
				m_LastBGMName = "";
			}

			if( m_LastENVName != "" ){
				PlayENV( m_LastENVName, 0, g_VolumeENV );
			}
			if( Data.GetEnvEnable() ){
				m_LastENVName = "";
			}
		}
	}
		
	//=============================================================================
	//	全強制停止
	//=============================================================================
	public static void StopAll(){
		// Release is called on every slot whatever its kind; remembered names are left as they
		// are.
		for( int i = 0; i < m_Object.Length; ++i ){
			m_Object[ i ].Release( );
		}
	}
				
	//=============================================================================
	//	ジャンル強制停止
	//=============================================================================
	public static void Stop( SOUND_KIND kind, float fadeTime ){
		// The kind and fade time are passed to all sixteen slots, busy or free.
		for( int i = 0; i < m_Object.Length; ++i ){
			m_Object[ i ].Stop( kind, fadeTime );
		}
	}
	
	//=============================================================================
	//	重複再生チェック
	//=============================================================================
	public static bool CheckPlay( string str ){
		// True when any slot reports the name through IsPlayCheck. PlayBGM, FadeBGM, PlayENV and
		// FadeENV refuse such names; PlaySE does not check.
		for( int i = 0; i < m_Object.Length; ++i ){
			if( m_Object[ i ].IsPlayCheck( str ) == true ){
				return true;
			}
		}
		return false;
	}

}
