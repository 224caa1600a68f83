/*
 * Shows one page at a time with its tab tinted white and the rest grey, starting on the first tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabController : MonoBehaviour
{
    public Image[] tabImages;
    public GameObject[] pages;

    void Start()
    {
        ActivateTab(0); // Activate first tab when a menu start
    }
    public void ActivateTab(int tabNum)
    {

        // tabImages needs at least as many entries as pages, and tabNum must be a valid index into
        // both.
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(false);
            tabImages[i].color = Color.grey;
        }

        pages[tabNum].SetActive(true);
        tabImages[tabNum].color = Color.white;
    }

}
