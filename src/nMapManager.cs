using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the route lines the player picks, in order, and draws them one after another.
/// </summary>
public class nMapManager : MonoBehaviour
{
    public static nMapManager instance;
    public delegate void PathHandler();
    public static event PathHandler OnProcessingPathEnd;

    // Fill that a route line gains each second while the path is drawn.
    public float raiseSpeed = 1f;

    List<SelectorPathLine> routes = new List<SelectorPathLine>();
    bool processingPath;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // No picking while a path is being drawn.
        if (processingPath || !Input.GetMouseButtonDown(0))
            return;

        RaycastHit2D[] raycast = Physics2D.RaycastAll((Vector2)Camera.main.ScreenPointToRay(Input.mousePosition).origin, Vector2.zero, 10);

        foreach (RaycastHit2D col in raycast)
        {
            SelectorPathLine line = col.collider.GetComponent<SelectorPathLine>();

            // Each route is picked once.
            if (line != null && !routes.Contains(line))
            {
                routes.Add(line);
                line.Fill();
                break;
            }
        }
    }

    public void RemoveLastRoute()
    {
        if (routes.Count == 0)
            return;

        routes[routes.Count - 1].Erase();
        routes.RemoveAt(routes.Count - 1);
    }

    public void RemoveAllRoutes()
    {
        foreach (SelectorPathLine line in routes)
            line.Erase();

        routes.Clear();
    }

    public void StartPath()
    {
        GameManager.instance.Play();
        StartCoroutine(ProcessPath());
    }

    IEnumerator ProcessPath()
    {
        processingPath = true;
        SelectorPathLine[] path = routes.ToArray();

        foreach (SelectorPathLine line in path)
            line.Erase();

        foreach (SelectorPathLine line in path)
        {
            while (!line.Raise(raiseSpeed * Time.deltaTime))
                yield return null;
        }

        processingPath = false;

        if (OnProcessingPathEnd != null)
            OnProcessingPathEnd();
    }
}
