/*
 * Keeps one shared CarSelected object, created on first access to Instance, which holds a car
 * sprite that callers set and read.
 */
using UnityEngine;
using UnityEngine.UI;

// The CarSelected singleton class
public class CarSelected {
    private static CarSelected _instance;
    /// <summary>
    /// Stays null until a caller assigns it.
    /// </summary>
    public Sprite carSelectSprite;

    public CarSelected() {
    }

    public static CarSelected Instance {
        get {
            if (_instance == null) {
                _instance = new CarSelected();
            }
            return _instance;
        }
    }
}
