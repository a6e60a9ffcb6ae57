using UnityEngine;
using System.Collections;

public class testyield : MonoBehaviour {

	// Use this for initialization
	void Start () {
		IEnumerator testEnum = yieldOnce(2f);
		// Current is still null before the first MoveNext, so this prints nothing after the label.
		string res = (string)testEnum.Current;
		print("1 call "+res);
		testEnum.MoveNext();
		res = (string)testEnum.Current;
		print("2 call "+res);
		// This MoveNext runs the code after the yield and ends the enumerator.
		testEnum.MoveNext();
	}

	IEnumerator yieldOnce(float t) {
		print("yielding now");
		yield return "1";
		print("yielding done");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
