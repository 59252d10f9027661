/// <summary>
/// Holds the player's level, experience, money and stomach in static fields; DataLoad copies them
/// from Data and DataSave writes them back. Initialize writes each level's cumulative experience
/// into its LevelPrm entry: with Exp values 10 and 20, the first two levels get next values 10 and
/// 30. AddExp only accumulates and is ignored at LevelMax. AddLevel resets experience and takes the
/// new level's Exp as the threshold. AddMoney clamps the total to 0..MoneyMax, so 49,990 plus 50
/// gives 50,000. AddStomach floors at 0 and caps at the current level's HungryPoint; MaxStomach
/// sets it straight to that cap.
/// </summary>
public static class PlayerStatus
{
    public const int LevelMax = 100;
    public const int MoneyMax = 50000;

    private static int m_Level = 1;
    private static int m_ExperienceValue;
    private static int m_NextExperienceValue;           
    private static int m_Money;      
    private static int m_Stomach;

	public static void Initialize()
	{
		int exp = 0;
		
		for(int cnt=0;cnt<LevelMax;cnt++)
		{	
			exp += ParamMan.Get().LevelPrm[cnt].Exp;
			ParamMan.Get().LevelPrm[cnt].SetNextExp(exp);
		}
	}
	
	public static void DataLoad()
	{		
		m_Level = Data.GetPlayerLevel();
		m_ExperienceValue = Data.GetPlayerExperience();
		m_Money = Data.GetPlayerMoney();
		m_Stomach = Data.GetPlayerStomach();
		m_NextExperienceValue = ParamMan.Get().GetLevelParam(m_Level).Exp;
	}
	
	public static void DataSave()
	{
		Data.SetPlayerLevel(m_Level);
		Data.SetPlayerExperience(m_ExperienceValue);
		Data.SetPlayerMoney(m_Money);
		Data.SetPlayerStomach(m_Stomach);
	}
		
	public static void AddLevel()
	{
		m_Level++;
		m_ExperienceValue = 0;
		m_NextExperienceValue = ParamMan.Get().GetLevelParam(m_Level).Exp;
	}
	
	public static void AddExp(int point)
	{
		if(m_Level >= LevelMax)
		{
			return;
		}
		
		m_ExperienceValue += point;

	}

	public static void AddMoney(int money)
	{
		m_Money += money;
		
		if(m_Money < 0)
		{
			m_Money = 0;
		}
		else if(m_Money > MoneyMax)
		{
			m_Money = MoneyMax;
		}
	}

	public static void AddStomach(int stomach)
	{
		int level = 0;
		LevelParam prm = null;
		
		m_Stomach += stomach;
		
		if(m_Stomach < 0)
		{
			m_Stomach = 0;
		}
		
		level = GetLevel();
		prm = ParamMan.Get().GetLevelParam(level);
		
		if(prm != null)
		{
			if(m_Stomach > prm.HungryPoint)
			{
				m_Stomach = prm.HungryPoint;
			}
		}
		
	}
	
	public static bool MaxStomach()
	{
		int level = 0;
		LevelParam prm = null;
		
		level = GetLevel();
		prm = ParamMan.Get().GetLevelParam(level);
		
		if(prm != null)
		{
			m_Stomach	= prm.HungryPoint;
			
			return(true);
		}
		return(false);	
	}

	public static int GetLevel()
	{
		return(m_Level);	
	}

	public static int GetExp()
	{
		return(m_ExperienceValue);
	}

	public static int GetNextExp()
	{
		return(m_NextExperienceValue);
	}

	public static int GetMoney()
	{
		return(m_Money);
	}
	
	public static int GetStomach()
	{
		return(m_Stomach);
	}
};
