/*
 * Simpler floor variant that puts the cave's texture on this object's own renderer instead of on
 * named children. Initialize loads the texture with the same cave-number mapping as sCaveFloor,
 * applies it and then sets the local position. Release removes the texture. A failed load returns
 * false before anything is changed.
 */
using UnityEngine;

public class sCaveFloorEx : MonoBehaviour {
	private Texture2D m_Texture;
	
	// Update is called once per frame
	void Update () {
	
	}
	// === 公開用メソッド ===
	public bool Initialize( int caveNumber ) {
		// On failure, neither the renderer nor the position has been changed.
		if( Load( caveNumber ) == false ) {
			return false;
		}
		SetTexture( m_Texture );

		// Local position, relative to the parent, unlike sCaveFloor's world position; e.g. cave 2
		// gives (350, 0.15, 0).
		transform.localPosition = new Vector3( 250.0f + caveNumber * 50.0f, 0.15f, 0.0f );
		
		return true;
	}
	
	public void Release() {
		// Clears the material first so the renderer no longer shows the texture after the
		// reference is dropped.
		SetTexture( null );
		m_Texture = null;
	}
	
	// === 秘匿メソッド ===
	private bool Load( int caveNumber ) {
		// Accepts only 0 to GetCaveNum()-1; numbers above 17 match no branch and fail at the null
		// check.
		if( ( caveNumber <= -1 ) || ( caveNumber >= ParamMan.Get().GetCaveNum() ) ) {
			return false;
		}
		
		// Same mapping as sCaveFloor: 0-3 map_a, 4-7 map_b, 8-11 map_c, 12-14 map_d, 15-17 map_e.
		if ( caveNumber == 0 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_a_00_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 1 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_a_01_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 2 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_a_02_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 3 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_a_03_tex", typeof(Texture2D) );
		}
		
		if ( caveNumber == 4 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_b_00_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 5 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_b_01_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 6 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_b_02_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 7 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_b_03_tex", typeof(Texture2D) );
		}
		
		if ( caveNumber == 8 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_c_00_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 9 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_c_01_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 10 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_c_02_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 11 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_c_03_tex", typeof(Texture2D) );
		}
		
		if ( caveNumber == 12 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_d_00_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 13 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_d_01_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 14 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_d_02_tex", typeof(Texture2D) );
		}
		
		if ( caveNumber == 15 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_e_00_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 16 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_e_01_tex", typeof(Texture2D) );
		}
		if ( caveNumber == 17 ){
			m_Texture = (Texture2D)Resources.Load("Model/Cave/Texture/map_e_02_tex", typeof(Texture2D) );
		}


		// The error is logged only in non-release builds; Initialize then returns false.
		if( m_Texture == null ) {
			if( !Property.release ) {
				Debug.LogError( "sCaveCeiling Initialize Error" );
			}
			return false;
		}
		return true;
	}

	private bool SetTexture( Texture2D tex ) {
		// No null checks; this always returns true.
		renderer.material.mainTexture = tex;
		
		return true;
	}
	
}
