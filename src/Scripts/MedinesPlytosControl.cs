/*
 * Drives one tappable tile. Tapping it scores a point and may start the climb, a tile that passes
 * below the camera untapped ends the game, and tiles far below are destroyed. It shares state only
 * through the static fields of MedzioValdytojas.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedinesPlytosControl : MonoBehaviour {

    private bool HasBeenUsed;
    public GameObject taskaskurmire;
    private bool HasBeenMissed;
    private bool HasBeenCounted;
    public int IdForTheForStart;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (MedzioValdytojas.ArPradejoMedisAugti == true)
        {
            GetComponent<Image>().raycastTarget = true;
        }
        else
        {
            // Tiles with id 0 stay untappable until growth starts; tiles with a positive id keep
            // their raycast setting, so one of them can start the game.
            if (IdForTheForStart == 0)
            {
                GetComponent<Image>().raycastTarget = false;
            }
        }
        if (!HasBeenUsed)
        {

            // A missed tile is one more than 5 units below the camera centre; HasBeenMissed keeps
            // the death trigger from repeating each frame.
            if (taskaskurmire.transform.position.y < Camera.main.transform.position.y - 5.0f && HasBeenMissed == false)
            {
                MedzioValdytojas.ArMedisMires = true;
                GetComponent<Animator>().SetTrigger("Pressed");
                HasBeenMissed = true;
            }
        }
        if(taskaskurmire.transform.position.y < Camera.main.transform.position.y - 10.0f)
        {
            Destroy(this.gameObject);
        }
    }
    public void disablebutton()
    {
        // HasBeenCounted keeps repeat taps from scoring twice.
        if(HasBeenCounted == false)
        {
            if(IdForTheForStart > 0)
            {
                MedzioValdytojas.ArPradejoMedisAugti = true;
            }
            MedzioValdytojas.MedzioTaskuSkaicius += 1;
            HasBeenCounted = true;
        }
         
        GetComponent<Button>().interactable = false;
        HasBeenUsed = true;
    }
}
