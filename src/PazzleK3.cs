/*
 * Runs a 20-tile sliding puzzle, where a tile counts as placed when its GameObject name equals its
 * array index plus one. Down picks a tile, and entering a tile named 16 or 20 while dragging
 * starts a swap. Update then moves both tiles and swaps their array entries. Once all tiles match,
 * End is set. After two ButtonLast presses, Update collects Item half a second later, closes the
 * puzzle and sets the room to K3.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PazzleK3 : MonoBehaviour {

	private Vector3 startPos;
	private Vector3 oldPos;
	public bool Drag;
	public bool Replasment;
	public int Cool;
	public bool End;
	private int dragged;
	private int empty;
	public GameObject[] Image = new GameObject[20];
	public GameObject Item;
    public GameObject OpenPazzle;
	public GameObject Last1;
	public GameObject Last2;
	private int last;
	private float timer;
	void Update () {

		if (Replasment) {

			// With t of 1 each tile is sent straight to its target, and Vector3 == allows tiny
			// differences, so the swap finishes in the same frame it starts.
			Image [dragged].transform.position = Vector3.Slerp(Image [dragged].transform.position, oldPos, 1f);
			Image [empty].transform.position = Vector3.Slerp(Image [empty].transform.position, startPos, 1f);
			if (Image [dragged].transform.position == oldPos && Image [empty].transform.position == startPos) {
				Replasment = false;
				GameObject o1 = Image [dragged];
				Image [dragged] = Image [empty];
				Image [empty] = o1;

			}
		}
	
		// The count is rebuilt from zero every frame, but End is never cleared once set.
		Cool = 0;

		// The tiles are expected to be named 1 to 20 in solved order.
		for (int i = 0; i < 20; i++) {
			if (Image [i].name == Convert.ToString (i +1)) {
				Cool++;
				if (Cool == 20)
					End = true;
			}
		}


		if (End && last==2) {
			timer += Time.deltaTime;
			if (timer > 0.5f) {
				Item.SetActive (true);
				Item.GetComponent<Item> ().ItemClick ();
				OpenPazzle.SetActive (false);
				gameObject.SetActive (false);
				GameObject.Find ("Main Camera").GetComponent<Room> ().RoomNow = "K3";
			}
		}
	}

	public void Down(int i){
		if (!Replasment) {

			dragged = i;

			startPos = Image [i].transform.position;
			Drag = true;
		}

	}

	public void Up(int i){
		
		Drag = false;

	}

	public void PointerEnter(int i)
	{
		if (Drag) {
			if (Image [i].name == "16") {
				empty = i;
				oldPos = Image [i].transform.position;
				Replasment = true;
			} else {
				Drag = false;
			}
			if (Image [i].name == "20") {
				empty = i;
				oldPos = Image [i].transform.position;
				Replasment = true;
			} else {
				Drag = false;
			}

		}
	}
	public void ButtonLast(int i){
		if (End) {
			if (i == 16) {
				// The button passes a one-based position, hence i-1; only positions 16 and 20 are
				// handled.
				Image [i-1].GetComponent<Image> ().sprite = Last1.GetComponent<Image> ().sprite;
				Destroy (Last1);
			}

			if (i == 20) {
				Image [i-1].GetComponent<Image> ().sprite = Last2.GetComponent<Image> ().sprite;
				Destroy (Last2);
			}

			last++;
		}
	}
}
