/*
 * Switches the environment sound by the player's distance to the waterfall object named in
 * ParamMan; if either object is missing, Update does nothing.
 */
using UnityEngine;

public class sEnvSoundManager : MonoBehaviour
{	
	private KumaControl m_Player;
	private GameObject m_BasinWarterFall;
	
	void Start()
	{
		m_Player = sGameManager.GetPlayer();
		
		m_BasinWarterFall = 
			GameObject.Find(ParamMan.Get().BasinWarterFallName);
	}
	
	public void SetActive(bool active)
	{
		this.gameObject.active = active;
	}
	
	void Update()
	{		
		if(m_Player == null)
		{
			return;
		}

		if(m_BasinWarterFall != null)
		{
				
			float dist = Vector3.Distance(
									m_BasinWarterFall.transform.localPosition,
									m_Player.transform.position);
			// Within 30 units ENV_11 fades in at the ENV volume over 0.5, otherwise ENV_08 does;
			// the choice is made again every frame.
			if(dist < 30)
			{
				SoundManager.FadeENV("ENV_11",0.5f,SoundManager.g_VolumeENV);
			}
			else
			{
				SoundManager.FadeENV("ENV_08",0.5f,SoundManager.g_VolumeENV);
			}
		}
	}
}
