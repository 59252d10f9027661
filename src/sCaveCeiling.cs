/*
 * Sets up a cave's ceiling by cave number. Initialize finds the child named ceiling, loads that
 * cave's texture from Resources, places the object along x by cave number, and assigns the texture
 * to the ceiling's material. Release removes the texture from the material and drops the
 * reference. If the child or the texture is missing, Initialize returns false before moving the
 * object.
 */
using UnityEngine;

public class sCaveCeiling : MonoBehaviour {

    /// <summary>
    /// Texture loaded by Load and kept until Release.
    /// </summary>
    private Texture2D m_Texture;

    private Transform m_Ceiling;

	void Update ()
    {
		
	}
	
	public bool Initialize( int caveNumber )
    {
        // The ceiling child must be found before Load, since SetTexture writes to its renderer.
        m_Ceiling = gameObject.transform.FindChild("ceiling");
        if ( m_Ceiling == null )
        {
            return false;
        }
        if ( Load( caveNumber ) == false )
        {
            return false;
        }
        // Each cave sits 50 units further along x, starting from 250; cave 3 sits at 400.
        transform.localPosition = new Vector3( 250.0f + ( caveNumber * 50.0f ), 0.0f, 0.0f );
        SetTexture( m_Texture );
        return (true);
	}

    public void Release()
    {
        // Clears the material first, so nothing keeps showing the texture once m_Texture is
        // dropped.
        SetTexture( null );
        m_Texture = null;
    }

    //----------------------------------------
    //  テクスチャの読み込み
    //----------------------------------------
    private bool Load( int caveNumber )
    {
        // Rejects numbers below 0, or at or above the cave count from ParamMan, before anything is
        // loaded.
        if ( caveNumber <= -1 || caveNumber >= ParamMan.Get().GetCaveNum() )
        {
            return false;
        }

        // Each number from 0 to 17 maps to one resource path; a number in range with no path here
        // leaves m_Texture as it was.
        if ( caveNumber == 0 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_a_00_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 1 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_a_01_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 2 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_a_02_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 3 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_a_03_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 4 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_b_00_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 5 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_b_01_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 6 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_b_02_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 7 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_b_03_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 8 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_c_00_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 9 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_c_01_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 10 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_c_02_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 11 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_c_03_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 12 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_d_00_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 13 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_d_01_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 14 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_d_02_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 15 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_e_00_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 16 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_e_01_tex", typeof( Texture2D ) );
        }
        if ( caveNumber == 17 )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Cave/Texture/map_e_02_tex", typeof( Texture2D ) );
        }
        // A null result, from a missing resource or an unmapped number, fails the load; the error
        // is logged only in non-release builds.
        if ( m_Texture == null )
        {
            if ( Property.release == false )
            {
                Debug.LogError( "sCaveCeiling Initialize Error" );
            }
            return false;
        }
        return true;
    }
    //----------------------------------------
    //  テクスチャのセット
    //----------------------------------------
    private bool SetTexture( Texture2D tex )
    {
        if ( m_Ceiling == null )
        {
            return false;
        }
        // Writing through renderer.material gives this renderer its own material instance, so
        // other objects sharing the material keep their texture.
        m_Ceiling.renderer.material.mainTexture = tex;
        return true;
    }
}
