/*
 * Sets up one cave branch map piece for a chosen branch. It hides helper meshes, loads a
 * per-branch texture onto the ceiling and floor children, and decides which of five signboards
 * show. For each signboard, Initialize asks CheckUnLock whether the cave behind an entrance is
 * open and caches its unlock level and dinosaur count in m_SignBoardPrm. It then hides the board
 * or shows it with its level digits. GetNearSignBoard later reads those cached values for the
 * closest visible, on-screen board, so Initialize must run first. Release clears the textures and
 * destroys the torches Initialize spawned.
 */
using UnityEngine;

public class sFiledCaveBranch : MonoBehaviour
{
    /// <summary>
    /// Five signboard slots, used as indexes into m_SignBoardPrm. SetSignboardEnable maps
    /// ROOT_00..ROOT_03 to child groups d, c, b, a (reverse letter order) and ROOT_04 to e. NUM
    /// sizes the array and bounds the kind check.
    /// </summary>
    public enum SIGNBOARD_KIND
    {
        ROOT_00,
        ROOT_01,
        ROOT_02,
        ROOT_03,
        ROOT_04,
        NUM
    }

    /// <summary>
    /// Torch prefabs, instantiated only when the branch is CAVE_A.
    /// </summary>
    public GameObject p_TorchLeft;
    public GameObject p_TorchRight;

    /// <summary>
    /// Torch instances created by Initialize; Release destroys them and sets these back to null.
    /// </summary>
    private GameObject m_TorchLeft;
    private GameObject m_TorchRight;

    /// <summary>
    /// Texture loaded by Load for the current branch and shared by the ceiling, floor and
    /// tsuika_floor meshes.
    /// </summary>
    private Texture2D m_Texture;

    /// <summary>
    /// One entry per SIGNBOARD_KIND, indexed by the enum value. Initialize refills every slot,
    /// CheckUnLock writes the level and dinosaur count, and GetNearSignBoard copies them out.
    /// </summary>
    private SignBoardParam[] m_SignBoardPrm = new SignBoardParam[ (int)SIGNBOARD_KIND.NUM ];

    public sFiledCaveBranch()
    {

    }

    /// <summary>
    /// Each setup step only logs a warning (outside release builds) on failure and carries on, so
    /// this always returns true. Load must run before SetTexture because SetTexture is handed
    /// m_Texture; if Load failed, that may be null and the meshes end up with no texture.
    /// </summary>
    public bool Initialize( sFiledManager.BRANCH_NUMBER branch )
    {
        if ( !NaviMeshDisable() ) 
        {
            if( !Property.release ){
                Debug.LogWarning( "sFiledCaveBranch NaviMeshDisable Error" );
            }
        }

        if ( !Load( branch ) ) 
        {
            if( !Property.release ){
                Debug.LogWarning( "sFiledCaveBranch Load Error" );
            }
        }

        if ( !SetTexture( m_Texture ) )
        {
            if( !Property.release ){
                Debug.LogWarning( "sFiledCaveBranch SetTexture Error" );
            }
        }

        // Both extra torch meshes are hidden for every branch and switched back on further down
        // only for CAVE_A.
        Transform taimatsu_l2 = transform.FindChild( "taimatsu_L2" );
        Transform taimatsu_r2 = transform.FindChild( "taimatsu_R2" );

        if ( taimatsu_l2 != null ) 
        {
            taimatsu_l2.renderer.enabled = false;
        }

        if ( taimatsu_r2 != null ) 
        {
            taimatsu_r2.renderer.enabled = false;
        }

        // These two meshes stay hidden for every branch.
        Transform non_walk_00 = transform.FindChild( "non_walk_00" );
        Transform non_walk_03 = transform.FindChild( "non_walk_03" );

        if ( non_walk_00 != null )
        {
            non_walk_00.renderer.enabled = false;
        }

        if ( non_walk_03 != null )
        {
            non_walk_03.renderer.enabled = false;
        }

        // Fresh entries on every call, so a branch that skips a slot never reads values left by an
        // earlier initialization.
        for ( int i = 0; i < m_SignBoardPrm.Length; i++ ) 
        {
            m_SignBoardPrm[ i ] = new SignBoardParam();
        }

        // In each branch, a true result from CheckUnLock hides the board and a false result shows
        // it with the required level. CAVE_A to CAVE_C use slots 0 to 3 and hide slot 4; CAVE_D
        // and CAVE_E use slots 0, 4 and 3 and hide 1 and 2. Any other branch value leaves every
        // board as the scene has it.
        if ( branch == sFiledManager.BRANCH_NUMBER.CAVE_A )
        {
            if ( taimatsu_l2 != null ) 
            {
                taimatsu_l2.renderer.enabled = true;
            }

            if ( taimatsu_r2 != null ) 
            {
                taimatsu_r2.renderer.enabled = true;
            }

            if ( p_TorchLeft != null ) 
            {
                // Instantiated without a parent or position, so the copy keeps the prefab's own
                // placement.
                m_TorchLeft = (GameObject)Instantiate( p_TorchLeft );
            }

            if ( p_TorchRight != null ) 
            {
                m_TorchRight = (GameObject)Instantiate( p_TorchRight );
            }

            // CheckUnLock fills the slot's level before returning, even when it returns false. The
            // shown board therefore gets the real level unless the entrance or its cave parameters
            // were not found, in which case the level stays at the fresh entry's value.
            if ( CheckUnLock( "Entrance014", ref m_SignBoardPrm[ 0 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_00, m_SignBoardPrm[ 0 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_00, m_SignBoardPrm[ 0 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance015", ref m_SignBoardPrm[ 1 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_01, m_SignBoardPrm[ 1 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_01, m_SignBoardPrm[ 1 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance016", ref m_SignBoardPrm[ 2 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_02, m_SignBoardPrm[ 2 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_02, m_SignBoardPrm[ 2 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance017", ref m_SignBoardPrm[ 3 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_03, m_SignBoardPrm[ 3 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_03, m_SignBoardPrm[ 3 ].UnLockLevel, true );
            }

            // Slot 4 is unused on this branch; the level argument is ignored when hiding.
            SetSignboardEnable( SIGNBOARD_KIND.ROOT_04, 0, false );
        }
        else if ( branch == sFiledManager.BRANCH_NUMBER.CAVE_B )
        {
            if ( CheckUnLock( "Entrance022", ref m_SignBoardPrm[ 0 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_00, m_SignBoardPrm[ 0 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_00, m_SignBoardPrm[ 0 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance023", ref m_SignBoardPrm[ 1 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_01, m_SignBoardPrm[ 1 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_01, m_SignBoardPrm[ 1 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance024", ref m_SignBoardPrm[ 2 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_02, m_SignBoardPrm[ 2 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_02, m_SignBoardPrm[ 2 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance025", ref m_SignBoardPrm[ 3 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_03, m_SignBoardPrm[ 3 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_03, m_SignBoardPrm[ 3 ].UnLockLevel, true );
            }
            
            SetSignboardEnable( SIGNBOARD_KIND.ROOT_04, 0, false );
        }
        else if ( branch == sFiledManager.BRANCH_NUMBER.CAVE_C )
        {
            if ( CheckUnLock( "Entrance030", ref m_SignBoardPrm[ 0 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_00, m_SignBoardPrm[ 0 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_00, m_SignBoardPrm[ 0 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance031", ref m_SignBoardPrm[ 1 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_01, m_SignBoardPrm[ 1 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_01, m_SignBoardPrm[ 1 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance032", ref m_SignBoardPrm[ 2 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_02, m_SignBoardPrm[ 2 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_02, m_SignBoardPrm[ 2 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance033", ref m_SignBoardPrm[ 3 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_03, m_SignBoardPrm[ 3 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_03, m_SignBoardPrm[ 3 ].UnLockLevel, true );
            }
            
            SetSignboardEnable( SIGNBOARD_KIND.ROOT_04, 0, false );
        }
        else if ( branch == sFiledManager.BRANCH_NUMBER.CAVE_D )
        {
            if ( CheckUnLock( "Entrance037", ref m_SignBoardPrm[ 0 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_00, m_SignBoardPrm[ 0 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_00, m_SignBoardPrm[ 0 ].UnLockLevel, true );
            }

            // CAVE_D routes its second entrance to slot 4 (group e) instead of slots 1 and 2,
            // which are hidden below.
            if ( CheckUnLock( "Entrance038", ref m_SignBoardPrm[ 4 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_04, m_SignBoardPrm[ 4 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_04, m_SignBoardPrm[ 4 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance039", ref m_SignBoardPrm[ 3 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_03, m_SignBoardPrm[ 3 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_03, m_SignBoardPrm[ 3 ].UnLockLevel, true );
            }
            
            SetSignboardEnable( SIGNBOARD_KIND.ROOT_01, 0, false );
            SetSignboardEnable( SIGNBOARD_KIND.ROOT_02, 0, false );
        }
        else if ( branch == sFiledManager.BRANCH_NUMBER.CAVE_E )
        {
            // Same slot layout as CAVE_D, with different entrance names.
            if ( CheckUnLock( "Entrance043", ref m_SignBoardPrm[ 0 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_00, m_SignBoardPrm[ 0 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_00, m_SignBoardPrm[ 0 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance044", ref m_SignBoardPrm[ 4 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_04, m_SignBoardPrm[ 4 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_04, m_SignBoardPrm[ 4 ].UnLockLevel, true );
            }

            if ( CheckUnLock( "Entrance045", ref m_SignBoardPrm[ 3 ] ) )
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_03, m_SignBoardPrm[ 3 ].UnLockLevel, false );
            }
            else 
            {
                SetSignboardEnable( SIGNBOARD_KIND.ROOT_03, m_SignBoardPrm[ 3 ].UnLockLevel, true );
            }
            
            SetSignboardEnable( SIGNBOARD_KIND.ROOT_01, 0, false );
            SetSignboardEnable( SIGNBOARD_KIND.ROOT_02, 0, false );
        }

        return true;
    }

    /// <summary>
    /// Hides the renderer of fllor_loc/floor_coll. It returns false, changing nothing, as soon as
    /// either child or the renderer is missing.
    /// </summary>
    private bool NaviMeshDisable() 
    {
        Transform fllor_loc = transform.FindChild( "fllor_loc" );

        if ( fllor_loc == null )
        {
            return false;
        }

        Transform floor_coll = fllor_loc.FindChild( "floor_coll" );

        if ( floor_coll == null )
        {
            return false;
        }

        // In this Unity API, renderer yields null when the object has no Renderer component.
        if ( floor_coll.renderer == null )
        {
            return false;
        }

        floor_coll.renderer.enabled = false;

        return true;
    }

    /// <summary>
    /// Clears mainTexture on the three textured meshes before dropping the reference. Each torch is
    /// nulled after Destroy, so calling Release twice does no harm.
    /// </summary>
    public void Release()
    {
        SetTexture( null );

        m_Texture = null;

        if ( m_TorchLeft != null ) 
        {
            Destroy( m_TorchLeft );
            m_TorchLeft = null;
        }

        if ( m_TorchRight != null ) 
        {
            Destroy( m_TorchRight );
            m_TorchRight = null;
        }
    }

    /// <summary>
    /// Maps the branch to a Resources path. Any other branch value takes the default case and
    /// leaves m_Texture unchanged, so a texture from an earlier Load can remain and count as
    /// success.
    /// </summary>
    private bool Load( sFiledManager.BRANCH_NUMBER branch )
    {
        switch( branch )
        {
            case sFiledManager.BRANCH_NUMBER.CAVE_A:
                m_Texture = (Texture2D)Resources.Load( "Model/Cave/Branch/map_a_tex", typeof( Texture2D ) );
                break;

            case sFiledManager.BRANCH_NUMBER.CAVE_B:
                m_Texture = (Texture2D)Resources.Load( "Model/Cave/Branch/map_b_tex", typeof( Texture2D ) );
                break;

            case sFiledManager.BRANCH_NUMBER.CAVE_C:
                m_Texture = (Texture2D)Resources.Load( "Model/Cave/Branch/map_c_tex", typeof( Texture2D ) );
                break;

            case sFiledManager.BRANCH_NUMBER.CAVE_D:
                m_Texture = (Texture2D)Resources.Load( "Model/Cave/Branch/map_d_tex", typeof( Texture2D ) );
                break;

            case sFiledManager.BRANCH_NUMBER.CAVE_E:
                m_Texture = (Texture2D)Resources.Load( "Model/Cave/Branch/map_e_tex", typeof( Texture2D ) );
                break;

            default:
                break;
        }

        if ( m_Texture == null )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Applies tex to ceiling_loc/ceiling, fllor_loc/floor and the direct child tsuika_floor, in
    /// that order. It stops at the first missing child, so meshes handled before the gap keep the
    /// new texture while later ones do not. Going through renderer.material gives each renderer its
    /// own material instance, so other objects using the same shared material are not changed.
    /// </summary>
    private bool SetTexture( Texture2D tex )
    {
        Transform trans = null;

        trans = transform.FindChild( "ceiling_loc" );

        if ( trans == null )
        {
            return false;
        }

        Transform target_trans = trans.FindChild( "ceiling" );

        if ( target_trans == null )
        {
            return false;
        }

        target_trans.renderer.material.mainTexture = tex;

        trans = transform.FindChild( "fllor_loc" );

        if ( trans == null )
        {
            return false;
        }

        target_trans = trans.FindChild( "floor" );

        if ( target_trans == null )
        {
            return false;
        }

        target_trans.renderer.material.mainTexture = tex;

        target_trans = transform.FindChild( "tsuika_floor" );

        if ( target_trans == null )
        {
            return false;
        }

        target_trans.renderer.material.mainTexture = tex;

        return true;
    }

    /// <summary>
    /// Returns the active board nearest the player that is inside the screen rectangle and in front
    /// of the camera, or null if there is none. Groups are checked in the order a, b, c, d, e. A
    /// board must be strictly closer than the best so far, so on a tie the earlier one wins.
    /// nearDistance starts at 10000, so anything that far or farther is never picked.
    /// </summary>
    public GameObject GetNearSignBoard( float maxRange, ref SignBoardParam signPrm )
    {
        Transform trans = null;
        float nearDistance = 10000f;
        float workDistance = 0f;
        GameObject nearPlate = null;
        KumaControl kc = null;

        Vector3 labelScreenPos = Vector3.zero;
        // A sign behind the camera (a negative depth) projects mirrored and may land inside this
        // rectangle, so only signs in front of the camera count.
        Rect cameraRect = new Rect( 0, 0, Screen.width, Screen.height );

        kc = sGameManager.GetPlayer();

        // No player means no board to choose.
        if ( !kc )
        {
            return null;
        }

        // Each group copies from a fixed slot: a uses slot 3, b uses 2, c uses 1, d uses 0 and e
        // uses 4, matching the mapping in SetSignboardEnable.
        trans = transform.FindChild( "a" );
        trans = trans.FindChild( "kanban_a" );

        if ( trans != null && trans.gameObject.active ) 
        {
            labelScreenPos = Camera.mainCamera.WorldToScreenPoint( trans.position );
            workDistance = Vector3.Distance( kc.transform.position, trans.position );

            // Rect.Contains with a Vector3 tests only x and y, so depth is checked on its own
            // through z.
            if ( ( workDistance < nearDistance ) && cameraRect.Contains( labelScreenPos ) && labelScreenPos.z > 0f ) 
            {
                nearPlate = trans.gameObject;
                nearDistance = workDistance;
                // signPrm is written whenever a board becomes the new best. If that board later
                // fails the maxRange test, the method returns null but signPrm still holds its
                // values.
                signPrm.UnLockLevel = m_SignBoardPrm[ 3 ].UnLockLevel;
                signPrm.UnLockDinosaurCount = m_SignBoardPrm[ 3 ].UnLockDinosaurCount;
            }
        }

        trans = transform.FindChild( "b" );
        trans = trans.FindChild( "kanban_b" );

        if ( trans != null && trans.gameObject.active ) 
        {
            labelScreenPos = Camera.mainCamera.WorldToScreenPoint( trans.position );
            workDistance = Vector3.Distance( kc.transform.position, trans.position );

            if ( ( workDistance < nearDistance ) && cameraRect.Contains( labelScreenPos ) && labelScreenPos.z > 0f ) 
            {
                nearPlate = trans.gameObject;
                nearDistance = workDistance;
                signPrm.UnLockLevel = m_SignBoardPrm[ 2 ].UnLockLevel;
                signPrm.UnLockDinosaurCount = m_SignBoardPrm[ 2 ].UnLockDinosaurCount;
            }
        }

        trans = transform.FindChild( "c" );
        trans = trans.FindChild( "kanban_c" );

        if ( trans != null && trans.gameObject.active ) 
        {
            labelScreenPos = Camera.mainCamera.WorldToScreenPoint( trans.position );
            workDistance = Vector3.Distance( kc.transform.position, trans.position );

            if ( ( workDistance < nearDistance ) && cameraRect.Contains( labelScreenPos ) && labelScreenPos.z > 0f ) 
            {
                nearPlate = trans.gameObject;
                nearDistance = workDistance;
                signPrm.UnLockLevel = m_SignBoardPrm[ 1 ].UnLockLevel;
                signPrm.UnLockDinosaurCount = m_SignBoardPrm[ 1 ].UnLockDinosaurCount;
            }
        }

        trans = transform.FindChild( "d" );
        trans = trans.FindChild( "kanban_d" );

        if ( trans != null && trans.gameObject.active ) 
        {
            labelScreenPos = Camera.mainCamera.WorldToScreenPoint( trans.position );
            workDistance = Vector3.Distance( kc.transform.position, trans.position );

            if ( ( workDistance < nearDistance ) && cameraRect.Contains( labelScreenPos ) && labelScreenPos.z > 0f ) 
            {
                nearPlate = trans.gameObject;
                nearDistance = workDistance;
                signPrm.UnLockLevel = m_SignBoardPrm[ 0 ].UnLockLevel;
                signPrm.UnLockDinosaurCount = m_SignBoardPrm[ 0 ].UnLockDinosaurCount;
            }
        }

        trans = transform.FindChild( "e" );
        trans = trans.FindChild( "kanban_e" );

        if ( trans != null && trans.gameObject.active ) 
        {
            labelScreenPos = Camera.mainCamera.WorldToScreenPoint( trans.position );
            workDistance = Vector3.Distance( kc.transform.position, trans.position );

            if ( ( workDistance < nearDistance ) && cameraRect.Contains( labelScreenPos ) && labelScreenPos.z > 0f ) 
            {
                nearPlate = trans.gameObject;
                nearDistance = workDistance;
                signPrm.UnLockLevel = m_SignBoardPrm[ 4 ].UnLockLevel;
                signPrm.UnLockDinosaurCount = m_SignBoardPrm[ 4 ].UnLockDinosaurCount;
            }
        }

        // Example: boards at distances 3 and 7 with maxRange 5 return the board at 3. With
        // maxRange 2 the result is null. If no board qualified, nearDistance stays 10000 and
        // nearPlate is null.
        if ( nearDistance > maxRange )
        {
            return null;
        }

        return nearPlate;
    }

    /// <summary>
    /// Returns false for an out-of-range kind or when the group, kanban or moji child is missing. A
    /// true unLock activates both the board and its text and writes the level digits; false
    /// deactivates both. The active checks skip redundant SetActiveRecursively calls.
    /// </summary>
    public bool SetSignboardEnable( SIGNBOARD_KIND kind, int unLockLevel, bool unLock )
    {
        // Enum comparison with the literal 0 rejects negative values cast into SIGNBOARD_KIND.
        if ( kind < 0 || kind >= SIGNBOARD_KIND.NUM )  
        {
            return false;
        }

        Transform trans = null;
        Transform kanban = null;
        Transform moji = null;

        if ( kind == SIGNBOARD_KIND.ROOT_00 )
        {
            trans = transform.FindChild( "d" );
            kanban = trans.FindChild( "kanban_d" );
            moji = trans.FindChild( "moji_d" );
        }

        if ( kind == SIGNBOARD_KIND.ROOT_01 )
        {
            trans = transform.FindChild( "c" );
            kanban = trans.FindChild( "kanban_c" );
            moji = trans.FindChild( "moji_c" );
        }

        if ( kind == SIGNBOARD_KIND.ROOT_02 )
        {
            trans = transform.FindChild( "b" );
            kanban = trans.FindChild( "kanban_b" );
            moji = trans.FindChild( "moji_b" );
        }

        if ( kind == SIGNBOARD_KIND.ROOT_03 )
        {
            trans = transform.FindChild( "a" );
            kanban = trans.FindChild( "kanban_a" );
            moji = trans.FindChild( "moji_a" );
        }

        if ( kind == SIGNBOARD_KIND.ROOT_04 )
        {
            trans = transform.FindChild( "e" );
            kanban = trans.FindChild( "kanban_e" );
            moji = trans.FindChild( "moji_e" );
        }

        if ( trans == null || kanban == null || moji == null )
        {
            // Unlike the other logs here, this one is not gated by Property.release.
            Debug.Log( "kind " + kind + " trans " + trans + " kanban " + kanban + " moji " + moji );

            return false;
        }

        if ( unLock )
        {
            if ( !kanban.gameObject.active )
            {
                kanban.gameObject.SetActiveRecursively( true );
            }

            if ( !moji.gameObject.active )
            {
                moji.gameObject.SetActiveRecursively( true );
            }

            // Digits are only written when the board is shown; hiding leaves them as they were.
            SetUnLockLevel( moji, unLockLevel );
        }
        else
        {
            if ( kanban.gameObject.active )
            {
                kanban.gameObject.SetActiveRecursively( false );
            }

            if ( moji.gameObject.active )
            {
                moji.gameObject.SetActiveRecursively( false );
            }
        }

        return true;
    }

    /// <summary>
    /// Looks up the entrance, then its cave number, then the cave parameters. When the parameters
    /// are found, their level and dinosaur count are written into SignBoardPrm before deciding. It
    /// returns true when the player's level reaches the unlock level and either no fossil is
    /// required or that fossil's revival count is above 0. Example: unlock level 10, player at 12,
    /// no fossil gives true; player at 8 gives false. A missing manager, entrance or parameter set
    /// returns false and leaves SignBoardPrm unchanged.
    /// </summary>
    private bool CheckUnLock( string entranceName, ref SignBoardParam SignBoardPrm )
    {
        EntranceBase entrance         = null;
        CaveExcavationParam caveParam = null;
        sEntranceManager entranceMan  = null;

        entranceMan = sGameManager.GetEntranceManager();

        if ( entranceMan == null ) 
        {
            return false;
        }

        entrance = entranceMan.GetEntrance( entranceName );

        if ( entrance != null )
        {
            caveParam = ParamMan.Get().GetECaveParam( entrance.m_CaveNumber );
        }

        if ( caveParam != null )
        {
            SignBoardPrm.UnLockLevel = caveParam.m_UnlockLevel;
            SignBoardPrm.UnLockDinosaurCount = caveParam.m_UnlockDinosaurCount;

            // Strictly greater means an equal level already passes.
            if ( caveParam.m_UnlockLevel > PlayerStatus.GetLevel() )
            {
                return false;
            }
            else if ( caveParam.m_UnlockFossil == DinosaurParam.ID.NONE )
            {
                return true;
            }
            else if ( Data.GetDinosaurRevival( (int)caveParam.m_UnlockFossil ) > 0 )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shows level right-aligned across three digit meshes: suuji_000 holds hundreds, suuji_00 tens
    /// and suuji_0 ones. Each character goes to position 3 minus the length plus its index.
    /// Example: 25 has length 2, so "2" lands at position 1 (suuji_00) and "5" at position 2
    /// (suuji_0), while suuji_000 keeps its reset 0. For values above 999 the leading characters
    /// get negative positions and are skipped, leaving only the last three digits. Always returns
    /// true.
    /// </summary>
    private bool SetUnLockLevel( Transform trans, int level )
    {
        string  workString;
        char[]  charArray= null;
        Transform suuji3 = null;
        Transform suuji2 = null;
        Transform suuji1 = null;

        suuji3 = trans.FindChild( "suuji_0" );
        suuji2 = trans.FindChild( "suuji_00" );
        suuji1 = trans.FindChild( "suuji_000" );

        workString = level.ToString();
        charArray = workString.ToCharArray();

        // Resetting all three first makes unused leading positions read 0, for example 007 for
        // level 7.
        SetCountVector2( suuji3, 0 );
        SetCountVector2( suuji2, 0 );
        SetCountVector2( suuji1, 0 );

        for ( int work = 0; work < charArray.Length; work++ )
        {
            if ( ( 3 - charArray.Length + work ) == 0 )
            {
                SetCountVector2( suuji1, int.Parse( charArray[ work ].ToString() ) );
            }

            if ( ( 3 - charArray.Length + work ) == 1 )
            {
                SetCountVector2( suuji2, int.Parse( charArray[ work ].ToString() ) );
            }

            if ( ( 3 - charArray.Length + work ) == 2 )
            {
                SetCountVector2( suuji3, int.Parse( charArray[ work ].ToString() ) );
            }

            if( !Property.release ){
                Debug.Log( "SetUnLockLevel " + work + " charArray : " + charArray[ work ] );
            }
        }

        return true;
    }

    /// <summary>
    /// Selects a digit cell on a texture grid by setting the material offset. Digits 0 to 4 sit on
    /// row y 0 at x equal to 0.2 times the digit; 5 to 9 sit on row y 0.8 at x equal to 0.2 times
    /// the digit minus 5. For example, 7 gives (0.4, 0.8). Counts outside 0 to 9 fall through to
    /// (0, 0), the same as 0. A null transform returns false without changing anything.
    /// </summary>
    private bool SetCountVector2( Transform trans, int count )
    {
        Vector2 mainTextureOffset = new Vector2( 0f, 0f );

        if ( trans == null )
        {
            return false;
        }

        if ( count == 0 )
        {
            mainTextureOffset.x = 0f;
        }

        if ( count == 1 )
        {
            mainTextureOffset.x = 0.2f;
        }

        if ( count == 2 )
        {
            mainTextureOffset.x = 0.4f;
        }

        if ( count == 3 )
        {
            mainTextureOffset.x = 0.6f;
        }

        if ( count == 4 )
        {
            mainTextureOffset.x = 0.8f;
        }

        if ( count == 5 )
        {
            mainTextureOffset.x = 0.0f;
            mainTextureOffset.y = 0.8f;
        }

        if ( count == 6 )
        {
            mainTextureOffset.x = 0.2f;
            mainTextureOffset.y = 0.8f;
        }

        if ( count == 7 )
        {
            mainTextureOffset.x = 0.4f;
            mainTextureOffset.y = 0.8f;
        }

        if ( count == 8 )
        {
            mainTextureOffset.x = 0.6f;
            mainTextureOffset.y = 0.8f;
        }

        if ( count == 9 )
        {
            mainTextureOffset.x = 0.8f;
            mainTextureOffset.y = 0.8f;
        }

        if( !Property.release ){
            Debug.Log( "SetCountVector2 " + trans + " " + count + " " + mainTextureOffset );
        }

        // renderer.material gives each digit mesh its own material instance, so setting one
        // digit's offset does not move the others.
        trans.renderer.material.mainTextureOffset = mainTextureOffset;

        return true;
    }

}
