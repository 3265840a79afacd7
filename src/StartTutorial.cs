/*
 * On Awake shows one randomly chosen tutorial panel and hides the rest; the skip button or the app
 * pausing deactivates the whole object.
 */
using UnityEngine;

public class StartTutorial : MonoBehaviour {

    enum Tutorial
    {
        COS_GIRL,
        COS,
        MAN,
        LV_GRIL,
        LV_MAN,
        FEVER,
        GUAGE
    }
    public GameObject SkipBtn;
    public GameObject[] listTutorial;

	// Use this for initialization
	void Awake () {
        UIEventListener.Get(SkipBtn).onClick = (pGo) =>
        {
            this.gameObject.SetActive(false);
        };

        // Integer Random.Range excludes the upper bound, so nTut is 0 to 5 and GUAGE is never
        // picked; listTutorial needs at least six entries.
        int nTut = Random.Range(0, (int)Tutorial.GUAGE);
        for(int i = 0; i < (int)Tutorial.GUAGE; ++i)
        {
            listTutorial[i].SetActive(false);
        }
        listTutorial[nTut].SetActive(true);
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            this.gameObject.SetActive(false);
            Debug.Log("pause");
        }
    }

}
