using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Rows of a repeated text scrolling sideways (street banners): each row moves at the speed and wraps around after
/// its width, so the text runs endlessly.
/// </summary>
public class ScrollingRows : MonoBehaviour
{
    public List<RectTransform> Rows = new List<RectTransform>();
    public float Speed = 50f;
    public float RowWidth = 1000f;

    private readonly List<Vector2> startPositions = new List<Vector2>();

    private void Awake()
    {
        Initialize();
    }

    /// <summary>Puts the rows back at their start and restarts the scroll.</summary>
    public void Initialize()
    {
        if (startPositions.Count != Rows.Count)
        {
            startPositions.Clear();
            foreach (RectTransform row in Rows)
            {
                startPositions.Add(row.anchoredPosition);
            }
        }

        for (int i = 0; i < Rows.Count; i++)
        {
            Rows[i].anchoredPosition = startPositions[i];
        }
    }

    public void UpdateText(string text)
    {
        foreach (RectTransform row in Rows)
        {
            foreach (TMP_Text rowText in row.GetComponentsInChildren<TMP_Text>())
            {
                rowText.text = text;
            }
        }
        Initialize();
    }

    private void Update()
    {
        for (int i = 0; i < Rows.Count; i++)
        {
            Vector2 position = Rows[i].anchoredPosition;
            position.x -= Speed * Time.unscaledDeltaTime;
            if (position.x < startPositions[i].x - RowWidth)
            {
                position.x += RowWidth;
            }
            Rows[i].anchoredPosition = position;
        }
    }
}
