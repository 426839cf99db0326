/*
 * Reads the children of two containers at Awake: one set becomes the corner points of an outline
 * drawn by the line renderer, and the other becomes the clear-area tokens that mark board zones.
 * Activate shows the renderer and redraws the outline from the points' current positions, while
 * Deactivate only hides it. The attribute makes this run in edit mode as well.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide
{
    [ExecuteInEditMode]
    public class ClearAreaObjectiveSetter : MonoBehaviour
    {
        [SerializeField] LineRenderer lineRenderer;
        [SerializeField] private Transform pointsContainer;
        [SerializeField] private Transform tokensContainer;

        public List<Transform> Points { get; private set; }
        public List<BoardClearAreaToken> ZoneTokens { get; private set; }

        private void Awake()
        {
            InitPoints();
            InitTokens();
        }

        public void Activate()
        {
            lineRenderer.gameObject.SetActive(true);
            DrawLines();
        }

        public void Deactivate()
        {
            lineRenderer.gameObject.SetActive(false);
        }

        private void InitPoints()
        {
            Points = new List<Transform>();
            foreach (Transform point in pointsContainer)
            {
                Points.Add(point);
            }
        }

        private void InitTokens()
        {
            ZoneTokens = new List<BoardClearAreaToken>();
            foreach (Transform token in tokensContainer)
            {
                // A child without the component is still added, so entries in the list can be
                // null.
                ZoneTokens.Add(token.GetComponent<BoardClearAreaToken>());
            }
        }

        public void DrawLines()
        {
            if (lineRenderer == null)
            {
                return;
            }
            // There is one vertex per point, in child order, so reordering children in the
            // hierarchy changes the shape of the outline.
            Vector3[] positions = new Vector3[Points.Count];

            for (int i = 0; i < Points.Count; i++)
            {
                positions[i] = Points[i].position;
            }

            lineRenderer.SetVertexCount(positions.Length);
            lineRenderer.SetPositions(positions);
        }
    }
}
