/*
 * Component on the "chr_null" child that keeps a back-reference to its owning DinosaurBase; the
 * reference is set during the validated Initialize and stays null until then.
 */
using UnityEngine;

public class DinosaurChrNull : MonoBehaviour
{
    private DinosaurBase m_ParentDinosaurBase = null;

    /// <summary>
    /// 親Dinosaurのセット
    /// </summary>
    /// <param name="dinoBase">DinosaurBase</param>
    public void SetDinoBase(DinosaurBase dinoBase)
    {
        m_ParentDinosaurBase = dinoBase;
    }

    /// <summary>
    /// 親Dinosaurの取得
    /// </summary>
    /// <returns>DinosaurBase</returns>
    public DinosaurBase GetDinoBase()
    {
        return m_ParentDinosaurBase;
    }
}
