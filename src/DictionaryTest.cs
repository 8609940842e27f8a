/*
 * Sums the character codes of two strings, stores each sum in a dictionary under its string, and
 * logs the results.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DictionaryTest : MonoBehaviour {
    public int sumAscii;
    public IDictionary<string, int> dic = new Dictionary<string, int>();

    public int asciiSum(string str) {
        // Returns 1 for any input; Start does its own summing inline.
        return 1;
    }

    // Use this for initialization
    private void Start() {
        var str = "sharp";
        for (int i = 0; i < str.Length; i++) {
            var c = str[i];
            // Implicit char-to-int conversion gives the UTF-16 code, so each string's sum is the
            // sum of its code units.
            int n = c;
            sumAscii += n;
        }
        dic.Add("sharp", sumAscii);

        var col = "Collection";
        // Reset so the second sum does not include the first; the later Debug.Log(sumAscii)
        // therefore prints the same value as dic["Collection"].
        sumAscii = 0;
        for (int i = 0; i < col.Length; i++) {
            var c = col[i];
            int n = c;
            sumAscii += n;
        }
        dic.Add("Collection", sumAscii);

        Debug.Log(dic["sharp"]);
        Debug.Log(sumAscii);
        Debug.Log(dic["Collection"]);
    }

    // Update is called once per frame
    private void Update() {
    }
}
