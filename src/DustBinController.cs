/*
 * Keeps one scene-wide bin and animates its sprite: the first instance to wake becomes Instance,
 * and later ones are destroyed. CallDustBinAnim flips through mid-open, open, mid-open and closed
 * sprites 0.1 s apart, and ShowTrashTutorial starts the trash tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DustBinController : MonoBehaviour
{
    public static DustBinController Instance;
    public Sprite dustBinOpen;
    public Sprite dustBinClose;
    public Sprite dustBinMidOpen;
    public SpriteRenderer dustBin;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // A duplicate removes its whole GameObject at once.
            DestroyImmediate(this.gameObject);
        }
    }
    void Start()
    {

    }

    void Update()
    {

    }

    public void CallDustBinAnim()
    {
        StartCoroutine(IE_DustBinAnim());
    }
    /// <summary>
    /// The four sprite changes take 0.3 s in total and end on the closed sprite.
    /// </summary>
    IEnumerator IE_DustBinAnim()
    {
        dustBin.sprite = dustBinMidOpen;
        yield return new WaitForSeconds(0.1f);
        dustBin.sprite = dustBinOpen;
        yield return new WaitForSeconds(0.1f);
        dustBin.sprite = dustBinMidOpen;
        yield return new WaitForSeconds(0.1f);
        dustBin.sprite = dustBinClose;
    }
    public void ShowTrashTutorial()
    {
        Debug.Log("Here ::: Show Trash");
        GamePlayTutorialController.Instance.TrashTutorial();
    }
}
