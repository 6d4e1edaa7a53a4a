/*
 * Contract for objects that react when a ShowerScript circle reaches them.
 */
using UnityEngine;

public interface InformShow {
    void Show();
}
