/*
 * Drives a lock-picking puzzle. When the held item is Отмычка, it is used up and the Jimmy pick is
 * shown. While the pick is pressed (between Down and Up), a horizontal drag of the first touch
 * rotates it, and the turn direction depends on which region k the pointer last entered. When
 * PazzleK2Trigger reports openPazzle, the key appears, the puzzle closes, MonsterHold1 appears,
 * and the open state and room K2_3 are saved.
 */
using UnityEngine;
using UnityEngine.UI;
public class PazzleK2 : MonoBehaviour {

    public GameObject PazzleK2Full;
    public Sprite BeltsOff;
    public GameObject Belts;
    public GameObject Jimmy;

    public Vector2 startPos;
    public Vector2 direction;
    public Vector2 dir;

    public bool directionChosen;
    public bool Drag;
	public int k;
    public GameObject Trigger;
    public GameObject Key;
    public GameObject OpenPazzle;
    public GameObject MonsterHold1;
    bool str;

    // Use this for initialization
    void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Polled every frame; the flag is set by PazzleK2Trigger.OpenClick.
        if (Trigger.GetComponent<PazzleK2Trigger>().openPazzle)
        {
            Key.SetActive(true);
            gameObject.SetActive(false);
            OpenPazzle.SetActive(false);
			MonsterHold1.SetActive(true);
            GameObject.Find("Main Camera").GetComponent<SaveAndLoading>().PazzleK2Open = true;
            GameObject.Find("Main Camera").GetComponent<Room>().RoomNow = "K2_3";
        }
        // The held item is consumed and the pick shown in the same frame the item is found in
        // hand.
        if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Inventory>()._ItemInHand == "Отмычка")
        {
            FindObjectOfType<Room>().DestroyUsedItem();
            Jimmy.SetActive(true);
        }
        if (Jimmy.activeSelf && Drag)
        {

            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                switch (touch.phase)
                {
                    // Began and Stationary both reset startPos, so dir measures movement since the
                    // finger last paused, and Ended stops the rotation.
                    case TouchPhase.Began:
                        startPos = touch.position;
                        break;

                    case TouchPhase.Moved:
                        direction = touch.position;
                        dir = touch.position - startPos;
                        directionChosen = true;
                        break;

                    case TouchPhase.Ended:
                        directionChosen = false;
                        break;

                    case TouchPhase.Stationary:
                        startPos = touch.position;
                        directionChosen = false;
                        break;
                }
            }
            if (directionChosen && direction != startPos)
            {
                // For the same rightward drag, regions 1–2 and regions 3–4 turn the pick in
                // opposite directions.
                if (k == 1 || k == 2)
                {
                    if (direction.x > startPos.x)
                    {
                        // The turn per frame is dir.magnitude / 60 degrees, so a finger 120 px
                        // from startPos turns the pick 2 degrees each frame.
                        Jimmy.GetComponent<RectTransform>().Rotate(transform.forward * dir.magnitude / 60);
                    }
                    else
                    {
                        Jimmy.GetComponent<RectTransform>().Rotate(-transform.forward * dir.magnitude / 60);
                    }
                }
                if (k == 3 || k == 4)
                {
                    if (direction.x > startPos.x)
                    {
                        Jimmy.GetComponent<RectTransform>().Rotate(-transform.forward * dir.magnitude / 60);
                    }
                    else
                    {
                        Jimmy.GetComponent<RectTransform>().Rotate(transform.forward * dir.magnitude / 60);
                    }
                }
            }
        }
	}

	public void Up(){
		Drag = false;
    }
	public void Down(){
		
		Drag = true;


	}
	/// <summary>
	/// Set by pointer-enter events on the regions; any value other than 1 to 4 stops the rotation.
	/// </summary>
	public void PointerEnter(int i)
	{
      k = i;
    }

 

}
