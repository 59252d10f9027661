/*
 * Spawns, pauses and removes up to three dinosaurs according to the slot assignments stored in
 * Data. Initialize must run first, since it finds the player and gathers the tagged spawn points
 * that LoadSlot uses. LoadSlot creates a dinosaur for each filled slot whose current occupant
 * differs, and ReleaseSlot removes those whose slot now holds another ID. DinosaurRevival writes
 * new assignments into Data. Spawned objects live in m_DinosaurObjects, which SetActive, SetPause
 * and Release walk over.
 */
using UnityEngine;

public class sDinosaurManager : MonoBehaviour
{
	public const int DinosaurMax	= 3;
	
	public enum STATE
	{
		WAIT,
		READY,
		EXEC,
		
		NUM
	}
	
	private STATE m_State;
	private bool m_Pause;
	/// <summary>
	/// Prefabs indexed by a dinosaur parameter's Kind, not by its ID.
	/// </summary>
	public GameObject[] m_DinosaurObject;
	/// <summary>
	/// Live instances; a null entry is a free place that GetBlank hands to the next spawn.
	/// </summary>
	private GameObject[] m_DinosaurObjects = new GameObject[DinosaurMax];
	private GameObject[] m_DinosaurPoint;
	private GameObject m_Player;
	/// <summary>
	/// Counts pause requests so that nested pauses need the same number of unpauses; the manager
	/// and the dinosaurs stay paused while any request is outstanding.
	/// </summary>
	private int m_RefLockCount;
	
	public bool Initialize()
	{	
		KumaControl cont = null;
		
		cont = sGameManager.GetPlayer();
		if(cont == null)
		{
			return(false);
		}
	
		m_Player = cont.gameObject;

		PreparationSlotPosition();
		
		return(true);
	}
	
	void Update()
	{
		if(m_Pause)
		{
			return;
		}
					
		switch(m_State)
		{
			case STATE.READY:
				// READY lasts one unpaused frame before moving to EXEC.
				m_State = STATE.EXEC;
				break;
			case STATE.EXEC:
				break;
		}
	}
	
	public void SetActive(bool active)
	{
		DinosaurBase dinosaur = null;
		
		if(!active)
		{
			m_State	= STATE.WAIT;
		}
		else
		{
			
			m_State	= STATE.READY;
		}
		
		this.gameObject.active = active;
		
		for(int cnt=0;cnt<DinosaurMax;cnt++)
		{
			if(!m_DinosaurObjects[cnt])
			{
				continue;
			}
	
			dinosaur = m_DinosaurObjects[cnt].GetComponent<DinosaurBase>();
			if(dinosaur)
			{
				dinosaur.SetActive(active);
			}
		}
	}
	
	public void SetPause(bool pause)
	{		
		DinosaurBase dinosaur = null;
	
		m_Pause = pause;
		if(m_Pause)
		{
			m_RefLockCount++;
		}
		else
		{
			if(m_RefLockCount > 0)
			{
				m_RefLockCount--;
			}
			else
			{
				if(Property.release ==false)
					Debug.Log("Error sDinosaurManager::SetPause m_RefLockCount " + m_RefLockCount);
			}
		}
		// Recomputed from the count, so two pause calls followed by one unpause leave the count at
		// 1 and the manager still paused.
		m_Pause = (m_RefLockCount > 0);
	
		for(int cnt=0;cnt<DinosaurMax;cnt++)
		{
			if(!m_DinosaurObjects[cnt])
			{
				continue;
			}
			
			dinosaur = m_DinosaurObjects[cnt].GetComponent<DinosaurBase>();
			if(dinosaur)
			{
				dinosaur.SetPause(m_Pause);
			}
		}
	}
	
	public void ReleaseSlot()
	{
		DinosaurBase dinosaur = null;
		
		for(int cnt=0;cnt<DinosaurMax;cnt++)
		{
			if(!m_DinosaurObjects[cnt])
			{
				continue;
			}
	
			dinosaur = m_DinosaurObjects[cnt].GetComponent<DinosaurBase>();
			if(dinosaur)
			{
				DinosaurParam.ID id = dinosaur.GetDinosaurID();
				int slot = dinosaur.GetDinosaurSlot();
				
				// A dinosaur is removed once Data no longer assigns its ID to its slot, for
				// example after the slot was changed or cleared.
				if(Data.GetDinosaurSlot(slot) != (int)id)
				{
					dinosaur = null;
					
					Release(cnt);
					
					m_DinosaurObjects[cnt] = null;
				}
			}
		}	
	}
	
	public void LoadSlot(bool pause)
	{
		DinosaurBase dinosaur = null;
		Vector3 pos = Vector3.zero;
		
		for(int slot=0;slot<DinosaurMax;slot++)
		{
			DinosaurParam.ID id = (DinosaurParam.ID)Data.GetDinosaurSlot(slot);
			
			if(id != DinosaurParam.ID.NONE)
			{
				// Skips slots whose spawned dinosaur already has this ID, so repeated loads do not
				// duplicate it.
				if(CheckChangeSlot(id,slot))
				{
					if(GetSlotPosition(slot,ref pos))
					{
						dinosaur = MapCreate(id,slot,pos);
						if(dinosaur != null) {
							if (pause) {
								// A new dinosaur receives one pause call per outstanding request;
								// with a count of 0 it starts unpaused.
								for (int i=0; i < m_RefLockCount; i++) {
									dinosaur.SetPause(true);

								}                                
								
								 
							}
						}
						
						if(dinosaur == null)
						{
							if(Property.release ==false)
							Debug.LogError("DinosaurManager LoadSlot Failed" );
						}
					}
				}
			}
		}
	}
	
	public bool CheckChangeSlot(DinosaurParam.ID id,int slot)
	{
		DinosaurBase dinosaur = null;
		
		dinosaur = GetSlot(slot);
		if(dinosaur == null)
		{
			return(true);
		}
		
		if(dinosaur.GetDinosaurID() == id)
		{
			return(false);	
		}
		
		return(true);
	}
	
	public DinosaurBase GetSlot(int slot)
	{
		DinosaurBase dinosaur = null;
		
		for(int cnt=0;cnt<DinosaurMax;cnt++)
		{
			if(!m_DinosaurObjects[cnt])
			{
				continue;
			}
	
			dinosaur = m_DinosaurObjects[cnt].GetComponent<DinosaurBase>();
			if(dinosaur != null)
			{
				if(dinosaur.GetDinosaurSlot() == slot)
				{
					return(dinosaur);
				}
			}
		}	
	
		return(null);
	}
		
	public void DinosaurRevival(DinosaurParam.ID id)
	{
		bool alreadyRevival= false;
		
		Data.SetDinosaurRevival((int)id,1);

		for(int cnt=0;cnt<DinosaurMax;cnt++)
		{
			// A dinosaur already assigned to any slot is not placed again.
			if(Data.GetDinosaurSlot(cnt) ==(int)id)
			{
				alreadyRevival = true;
				break;
			}
		}
		
		if(alreadyRevival==false)
		{
			// While the summon tutorial has started but not ended, the revived dinosaur goes into
			// slot 1 regardless of what that slot holds.
			if(
				Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_SAMON_START)==1 &&
				Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_SAMON_END)==0 
				)
			{
				Data.SetDinosaurSlot(1,id);
			}
			else
			{
				for(int cnt=0;cnt<DinosaurMax;cnt++)
				{
					// Otherwise it takes the first slot stored as -1; if all three are filled, no
					// slot changes.
					if(Data.GetDinosaurSlot(cnt) == -1)
					{
						Data.SetDinosaurSlot(cnt,id);
						break;
					}
				}
			}
		}
		
		// A revival made after the tutorial start marks the tutorial as ended.
		if(Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_SAMON_START)==1)
		{
			Data.SetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_SAMON_END);
		}
	}
	
	
	private bool PreparationSlotPosition()
	{
		// Found by tag once; later spawns pick from these objects by name.
		m_DinosaurPoint = GameObject.FindGameObjectsWithTag("DinosaurPoint");
		if(m_DinosaurPoint == null)
		{
			return(false);
		}
		
		if(m_DinosaurPoint.Length <=0)
		{
			return(false);
		}
		
	
		return(true);
	}
	
	private GameObject	GetSlotPositionObject(string objName)
	{
		if(m_DinosaurPoint == null)
		{
			return(null);
		}
		
		if(m_DinosaurPoint.Length <=0)
		{
			return(null);
		}
		
		for(int cnt=0;cnt<m_DinosaurPoint.Length;cnt++)
		{
			if(m_DinosaurPoint[cnt].name == objName)
			{
				return(m_DinosaurPoint[cnt]);
			}
		}
	

		return(null);
	}
	
	private bool GetSlotPosition(int slot,ref Vector3 pos)
	{
		float m = 0f;
		float n = 0f;
		GameObject mObj = null;
		GameObject nObj = null;
		
		pos = Vector3.zero;
		
		// Each slot has two candidate points: A0/A1 for slot 0, B0/B1 for slot 1 and C0/C1 for
		// slot 2.
		if(slot < 0 || slot >= DinosaurMax)
		{
			return(false);
		}		


		if(slot == 0)
		{
			mObj = GetSlotPositionObject("A0");
			nObj = GetSlotPositionObject("A1");
		}
		
		if(slot == 1)
		{
			mObj = GetSlotPositionObject("B0");
			nObj = GetSlotPositionObject("B1");
		}

		if(slot == 2)
		{
			mObj = GetSlotPositionObject("C0");
			nObj = GetSlotPositionObject("C1");
		}
		
		m = Vector3.Distance(
				m_Player.transform.position,
				mObj.transform.position);

		n = Vector3.Distance(
				m_Player.transform.position,
				nObj.transform.position);
		
		
		// The point farther from the player wins. With distance 5 to A0 and 12 to A1, slot 0
		// spawns at A1; on a tie the first point is used.
		if(m < n)
		{
			pos = nObj.transform.position;
		}
		else
		{
			pos = mObj.transform.position;
		}
		
		return(true);
	}
	
	public void DataSave()
	{
		if (Property.release == false)
		{
			Debug.Log("Dinosaur Save");
		}
	}
	
	public void DataLoad()
	{
		if (Property.release == false)
		{
			Debug.Log("Dinosaur Load");
		}
	}
	
	
	
	private int GetBlank()
	{
		for(int cnt=0;cnt<DinosaurMax;cnt++)
		{
			if(m_DinosaurObjects[cnt] == null)
			{
				return(cnt);	
			}
		}
		
		return(-1);
	}
	
	public DinosaurBase MapCreate(DinosaurParam.ID id,int slot,Vector3 pos)
	{		
		int index = 0;
		GameObject obj = null;
		DinosaurBase control = null;

		obj = CmnCreate(ref control,ref index,id);
		if(!obj)
		{
			return(null);
		}
		
		if(!control.Initialize(id,slot,this.gameObject,pos))
		{
			return(null);
		}
		
		m_DinosaurObjects[index] = obj;
		// Registers the instance with the GUI under the same index it holds here.
		GUIController.SetDinoObject (index, obj);
		return(control);
	}	
	
	public DinosaurBase FreeCreate(DinosaurParam.ID id,Vector3 pos,Quaternion rot)
	{		
		int index = 0;
		
		GameObject obj = null;
		DinosaurBase control = null;
		
		obj = CmnCreate(ref control,ref index,id);
		if(!obj)
		{
			return(null);
		}
		
		// Free spawns are not recorded in m_DinosaurObjects, so SetActive, SetPause and Release do
		// not reach them, though CmnCreate still needs a free index.
		if(!control.Initialize(id,false,pos,rot))
		{
			return(null);
		}
		
		return(control);
	}
	
	private GameObject CmnCreate(ref DinosaurBase control,ref int index,DinosaurParam.ID id)
	{
		DinosaurParam[] prmDino = ParamMan.Get().DinosaurPrm;
		DinosaurParam prm = null;
		
		if(prmDino.Length <= (int)id || (int)id < 0)
		{
			return(null);
		}
	
		prm = prmDino[(int)id];
		if(prm == null)
		{
			return(null);
		}
	
		// Checks run in order: ID in range, parameter present, prefab for its Kind set, free index
		// available. Any failure returns null with nothing created.
		if(m_DinosaurObject[(int)prm.Kind] == null)
		{
			return(null);
		}
		
		index = GetBlank();
		if(index==-1)
		{
			return(null);
		}
		
		GameObject obj = 
					(GameObject)Object.Instantiate(m_DinosaurObject[(int)prm.Kind]);
		
		if(obj == null)
		{
			return(null);
		}
		
		control = obj.GetComponent<DinosaurBase>();
		if(control == null)
		{
			// An instance without a DinosaurBase is destroyed rather than kept.
			Object.Destroy(obj);
			return(null);
		}	
		
		return(obj);		
	}
	
	public bool Release(int index)
	{
		if(index < 0 || index >= DinosaurMax)
		{
			return(false);
		}
		
		GameObject obj = m_DinosaurObjects[index];
		if(obj == null)
		{
			return(false);
		}
		
		DinosaurBase control = null;
		
		control = obj.GetComponent<DinosaurBase>();
		if(!control)
		{
			return(false);
		}
		
		control.Release();
		
		// Clearing the entry frees the index for GetBlank.
		m_DinosaurObjects[index] = null;
	
		return(true);
	}
		
	public void AllRelease()
	{
		for(int cnt=0;cnt<DinosaurMax;cnt++)
		{
			Release(cnt);
		}
	}	
}
