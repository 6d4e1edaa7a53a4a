/*
 * At Awake, finds the EndScript on the object tagged Finish, and shows the panel every frame once
 * that level has finished.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenu : MonoBehaviour
{
    public GameObject panel;

    EndScript end;

    void Awake()
    {
        end = GameObject.FindGameObjectWithTag("Finish").GetComponent<EndScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if (end != null && end.finished)
        {
            panel.SetActive(true);
        }
    }
}
