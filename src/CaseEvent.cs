/*
 * Hides each lid object, then tells the shared case singleton to finish the opening.
 */
using UnityEngine;

public class CaseEvent : MonoBehaviour {
    public GameObject[] Tops = new GameObject[2];
	
    void Start(){
    }

	void Update () {
	
	}
    public void SetActiveTops(){
        for(int i = 0; i < Tops.Length; i++){
            Tops[i].SetActive(false);
        }
        CaseScript.Instance.FinishCase();
    }
}
