using UnityEngine;
using UnityEngine.UI;

public class MedinesPlytosControl : MonoBehaviour {

    private bool HasBeedUsed;
    public GameObject taskaskurmire;
    private bool Useone;
    private bool usetwo;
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
            if (IdForTheForStart == 0)
            {
                GetComponent<Image>().raycastTarget = false;
            }
        }
        if (!HasBeedUsed)
        {

            if (taskaskurmire.transform.position.y < Camera.main.transform.position.y - 5.0f && Useone == false)
            {
                MedzioValdytojas.ArMedisMires = true;
                GetComponent<Animator>().SetTrigger("Pressed");
                Useone = true;
            }
        }
        if(taskaskurmire.transform.position.y < Camera.main.transform.position.y - 10.0f)
        {
            Destroy(this.gameObject);
        }
    }
    public void disablebutton()
    {
        if(usetwo == false)
        {
            if(IdForTheForStart > 0)
            {
                MedzioValdytojas.ArPradejoMedisAugti = true;
            }
            MedzioValdytojas.MedzioTaskuSkaicius += 1;
            usetwo = true;
        }
         
        GetComponent<Button>().interactable = false;
        HasBeedUsed = true;
    }
}
