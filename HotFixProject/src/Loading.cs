/*
 * Animates the loading overlay: the rotate child spins without stopping while the children of BG
 * are shown one at a time in turn. ShowWaiteForDlg adds this component, and Start collects the BG
 * children before LoadAsync starts both animations.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
    private GameObject Image;
    private Vector3 Target;
    private Tweener tweener;
    private Transform mbg;
    private List<GameObject> CardImage;
    private int index = 0;
    // Use this for initialization
    void Start () {
        mbg = transform.Find("BG");
        Target = new Vector3(0.0f, 0.0f, -360f);

        Image = transform.Find("rotate").gameObject;
        CardImage = new List<GameObject>();
        for (int i = 0; i < mbg.transform.childCount; i++)
        {
            CardImage.Add(mbg.GetChild(i).gameObject);
        }
        LoadAsync();
    }
    public  void LoadAsync()
    {
        if (tweener == null)
        {
            // One full −360° turn about z every 0.8 s, looping forever; auto-kill is off so the
            // same tweener can be played again.
            tweener = Image.transform.DOLocalRotate(Target, 0.8f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1).SetAutoKill(false).Pause();
        }
        tweener.Play();
        StartCoroutine(Changeimage());
    }
    /// <summary>
    /// Shows child index and hides the one before it, wrapping around to the last; with three
    /// children the order is 0, 1, 2, 0. It waits 0.5 s and then starts a new copy of itself. BG
    /// needs at least one child.
    /// </summary>
    IEnumerator Changeimage() {
        if (index>=CardImage.Count)
        {
            index = 0;

        }
        if (index==0)
        {
            CardImage[index].gameObject.SetActive(true);
            CardImage[CardImage.Count-1].gameObject.SetActive(false);//最後一個false
        }
        else
        {
            CardImage[index-1].gameObject.SetActive(false);
            CardImage[index].gameObject.SetActive(true);
        }
        index += 1;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine (Changeimage ());
    }
}
