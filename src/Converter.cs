/*
 * Turns large values into short text: each range of powers of 1000 is divided down and shown with
 * two decimals and a letter, from K for thousands up to D for 1e33 and above. A float version and
 * a double version apply the same ladder; only the float version offers two decimals for small
 * values. Callers reach the component through Converter.Instance, which the first Converter to run
 * Awake claims.
 */
using UnityEngine;

public class Converter : MonoBehaviour {

    private static Converter instance;

    public static Converter Instance {
        get { return instance; }
    }

    private void Awake() {
        CreateInstance();
    }

    //creates instance
    private void CreateInstance() {
        // If several exist, the first to run Awake keeps the slot and later ones are ignored;
        // Instance is null until one has woken.
        if (instance == null) {
            instance = this;
        }
    }

    public string GetNumberIntoString(float valueToConvert, bool twoDecimals = false, bool doubleValue = false) {

        string numberString = "";

        // Checks run from the largest threshold down, so the first match picks the suffix. For
        // example, 1,234,567 fails every test above 1e6 and gives "1.23M". Nothing caps the top,
        // so 2.5e36 shows as "2500.00D".
        if (valueToConvert >= 1e33f) {
            numberString = (valueToConvert / 1e33f).ToString("f2") + "D";
        }
        else if (valueToConvert >= 1e30f) {
            numberString = (valueToConvert / 1e30f).ToString("f2") + "N";
        }
        else if (valueToConvert >= 1e27f) {
            numberString = (valueToConvert / 1e27f).ToString("f2") + "O";
        }
        else if (valueToConvert >= 1000000000000000000000000f) {
            numberString = (valueToConvert / 1000000000000000000000000f).ToString("f2") + "S";
        }
        else if (valueToConvert >= 1000000000000000000000f) {
            numberString = (valueToConvert / 1000000000000000000000f).ToString("f2") + "s";
        }
        else if (valueToConvert >= 1000000000000000000f) {
            numberString = (valueToConvert / 1000000000000000000f).ToString("f2") + "Q";
        }
        else if (valueToConvert >= 1000000000000000f) {
            numberString = (valueToConvert / 1000000000000000f).ToString("f2") + "q";
        }
        else if (valueToConvert >= 1000000000000) {
            numberString = (valueToConvert / 1000000000000).ToString("f2") + "T";
        }
        else if (valueToConvert >= 1000000000) {
            numberString = (valueToConvert / 1000000000).ToString("f2") + "B";
        }
        else if (valueToConvert >= 1000000) {
            numberString = (valueToConvert / 1000000).ToString("f2") + "M";
        }
        else if (valueToConvert >= 1000) {
            numberString = (valueToConvert / 1000).ToString("f2") + "K";
        }
        else if (valueToConvert >= 1) {
            if (!twoDecimals) {
                // Below 1000 the value is shown whole. twoDecimals switches
                // to f2, so 12.345 gives "12.35".
                numberString = valueToConvert.ToString("#,###0");
            }
            else {
                numberString = valueToConvert.ToString("f2");
            }
        }
        else {
            // Values below 1, including zero and negatives, use the same two formats: 0.4 gives
            // "0", and with twoDecimals it gives "0.40".
            if (!twoDecimals) {
                numberString = valueToConvert.ToString("#,###0");
            }
            else {
                numberString = valueToConvert.ToString("f2");
            }
        }

        return numberString;

    }

    public string GetNumberIntoStringDouble(double valueToConvert) {
        //double value
        string numberString = "";

        // Uses the same thresholds as the float version, computed with Math.Pow at each
        // comparison. A double goes past float's limit of about 3.4e38, and such values still
        // format as a growing number of D.
        if (valueToConvert >= System.Math.Pow(10, 33)) {
            numberString = (valueToConvert / System.Math.Pow(10, 33)).ToString("f2") + "D";
        }
        else if (valueToConvert >= System.Math.Pow(10, 30)) {
            numberString = (valueToConvert / System.Math.Pow(10, 30)).ToString("f2") + "N";
        }
        else if (valueToConvert >= System.Math.Pow(10, 27)) {
            numberString = (valueToConvert / System.Math.Pow(10, 27)).ToString("f2") + "O";
        }
        else if (valueToConvert >= System.Math.Pow(10, 24)) {
            numberString = (valueToConvert / System.Math.Pow(10, 24)).ToString("f2") + "S";
        }
        else if (valueToConvert >= System.Math.Pow(10, 21)) {
            numberString = (valueToConvert / System.Math.Pow(10, 21)).ToString("f2") + "s";
        }
        else if (valueToConvert >= System.Math.Pow(10, 18)) {
            numberString = (valueToConvert / System.Math.Pow(10, 18)).ToString("f2") + "Q";
        }
        else if (valueToConvert >= System.Math.Pow(10, 15)) {
            numberString = (valueToConvert / System.Math.Pow(10, 15)).ToString("f2") + "q";
        }
        else if (valueToConvert >= System.Math.Pow(10, 12)) {
            numberString = (valueToConvert / System.Math.Pow(10, 12)).ToString("f2") + "T";
        }
        else if (valueToConvert >= System.Math.Pow(10, 9)) {
            numberString = (valueToConvert / System.Math.Pow(10, 9)).ToString("f2") + "B";
        }
        else if (valueToConvert >= System.Math.Pow(10, 6)) {
            numberString = (valueToConvert / System.Math.Pow(10, 6)).ToString("f2") + "M";
        }
        else if (valueToConvert >= 1000) {
            numberString = (valueToConvert / 1000).ToString("f2") + "K";
        }
        else if (valueToConvert >= 1) {
            // Below 1000 the value is always shown whole, so 12.6 gives "13".
            numberString = valueToConvert.ToString("#,###0");
        }
        else {
            numberString = valueToConvert.ToString("#,###0");
        }

        return numberString;
    }
}
