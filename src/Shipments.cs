/*
 * Holds state for three shipment slots: availability and unlock flags, value figures, three
 * ingredient slots each, and the dates that gate when a slot can be sent again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Shipments : MonoBehaviour
{
    public Homebase homebase;
    public Planets planets;
    public UIManager uiManager;
    public Sounds sounds;
    public Projects projects;

    public float[] rawResourcesValue;
    public float[] shipmentBonus;
    public float[] shipmentValue;

    public bool[] shipmentAvailable;
    public bool[] shipmentUnlocked;

    /// <summary>
    /// Row is the shipment, column the ingredient slot.
    /// </summary>
    public int[,] ingredient = new int[3, 3];
    public float[,] ingredientCountRequired = new float[3, 3];

    public float baseResourceValueTarget;

    public DateTime[] lastShipmentSentDate = new DateTime[3];
    public DateTime[] nextShipmentAvailableDate = new DateTime[3];

    public TimeSpan[] timespanUntilNextShipmentAvailable = new TimeSpan[3];

    public int i, j;
    public int shipmentsCompleted;

    public WaitForSeconds Timer0 = new WaitForSeconds(1f);

    public float cashEarnedFromShipments;
}
