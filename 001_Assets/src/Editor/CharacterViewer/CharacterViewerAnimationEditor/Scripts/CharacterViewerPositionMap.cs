/*
 * Keeps minimap icons out of restricted areas and inside the view, and converts between minimap
 * and world coordinates. SetValidPosition passes the requested point through BorderGeometry once
 * per restricted area, clamps it into the view inset by half the icon size, and writes it to the
 * icon. GetProportionalPosition scales offsets by the ratio of the world diagonal, taken from the
 * CharacterViewer corner transforms, to the stage diagonal on the minimap.
 */
using UnityEngine;

public class CharacterViewerPositionMap : MonoBehaviour
{
    /// <summary>
    /// Rectangle defined by two marker transforms whose positions are read on every access, so
    /// moving a marker moves the rectangle.
    /// </summary>
    [System.Serializable] private struct RectCoordinates
    {
        public RectTransform TopLeft;
        public RectTransform BottomRight;
        public Vector2 TopLeftCoordinate => TopLeft.position;
        public Vector2 BottomRightCoordinate => BottomRight.position;
    }

    public RectTransform Content;
    public CharacterViewer CharacterViewer;
    [Header("Minimap Coordinates")]
    public RectTransform MapZero;
    [SerializeField] private RectCoordinates stage;
    [SerializeField] private RectCoordinates view;
    [SerializeField] private System.Collections.Generic.List<RectCoordinates> stageRestrictedAreas;

    public void SetValidPosition(RectTransform target, Vector2 position)
    {
        Vector2 validPosition = position;
        // Push the position out of restricted areas
        for (int i = 0; i < stageRestrictedAreas.Count; i++)
        {
            // Each area receives the previous area's output, so a point pushed out of a later area
            // is not rechecked against earlier ones.
            validPosition = BorderGeometry(stageRestrictedAreas[i], target, validPosition);
        }
        float worldDistanceOnTheX = view.BottomRightCoordinate.x - view.TopLeftCoordinate.x;
        float worldDistanceOnTheY = view.BottomRightCoordinate.y - view.TopLeftCoordinate.y;
        // Half the icon width, as a share of the Content width, mapped onto the view span. An icon
        // 40 wide in a Content 400 wide, with a view 200 across, gives 40/800*200 = 10, so x stays
        // 10 units inside each side.
        float iconSizeInWorld = target.rect.width/(2f*Content.rect.width)*worldDistanceOnTheX;
        // When the bottom-right marker sits below the top-left one, the y span is negative, so
        // this value is negative too and the clamp below still pulls both y bounds inward.
        float iconSizeInWorldY = target.rect.height / (2f * Content.rect.height) * worldDistanceOnTheY;
        float correctedValueX = Mathf.Clamp(validPosition.x , view.TopLeftCoordinate.x + iconSizeInWorld, view.BottomRightCoordinate.x - iconSizeInWorld);
        float correctedValueY = Mathf.Clamp(validPosition.y , view.BottomRightCoordinate.y - iconSizeInWorldY, view.TopLeftCoordinate.y + iconSizeInWorldY);
        validPosition = new Vector2(correctedValueX, correctedValueY);
        target.position = validPosition;
        
    }
    /// <summary>
    /// Treats the point as a 2-unit square. If the square misses the area, the point is returned
    /// unchanged. Otherwise the point is moved onto the nearest border along whichever axis needs
    /// the shorter move.
    /// </summary>
    private Vector2 BorderGeometry(RectCoordinates enviroment, RectTransform target, Vector2 position)
    {
        Vector2 topLeft = new Vector2(position.x - 1, position.y + 1);
        Vector2 bottomRight = new Vector2(position.x + 1, position.y - 1);

        bool checkV = topLeft.y < enviroment.BottomRightCoordinate.y || bottomRight.y > enviroment.TopLeftCoordinate.y;
        bool checkH = topLeft.x > enviroment.BottomRightCoordinate.x || bottomRight.x < enviroment.TopLeftCoordinate.x;
        if (checkV || checkH)
        {
            return position;
        }
        else
        {
            //--------RELATIVE X-------------
            float xDistanceToLeftBorder = position.x - enviroment.TopLeftCoordinate.x;
            float xDistanceToRightBorder = enviroment.BottomRightCoordinate.x - position.x;
            float relativeDistanceX = (xDistanceToLeftBorder < xDistanceToRightBorder) ? -xDistanceToLeftBorder : xDistanceToRightBorder;

            //--------RELATIVE Y-------------
            float yDistanceToTopBorder = enviroment.TopLeftCoordinate.y - position.y;
            float yDistanceToBottomBorder = position.y - enviroment.BottomRightCoordinate.y;
            float relativeDistanceY = (yDistanceToTopBorder < yDistanceToBottomBorder) ? yDistanceToTopBorder : -yDistanceToBottomBorder;

            // Move out through the nearest side
            return (Mathf.Abs(relativeDistanceY) < Mathf.Abs(relativeDistanceX))
                ? position = new Vector2(position.x, position.y + relativeDistanceY)
                : position = new Vector2(position.x + relativeDistanceX, position.y);

        }
    }
    /// <summary>
    /// By default converts a minimap point, relative to MapZero, into world units. With
    /// inWorldPosition, it converts a world point, relative to WorldZero, into minimap units.
    /// Example: a world diagonal of 20 and a stage diagonal of 400 give 0.05, so 100 units from
    /// MapZero maps to 5.
    /// </summary>
    public Vector2 GetProportionalPosition(Vector2 input, bool inWorldPosition = false)
    {
        float worldDistance = Vector2.Distance(CharacterViewer.WorldTopLeft.position, CharacterViewer.WorldBottomRight.position);
        float minimapDistance = Vector2.Distance(stage.TopLeftCoordinate, stage.BottomRightCoordinate);
        float proportion = worldDistance / minimapDistance;

        Vector2 result = (input - (Vector2)MapZero.position) * proportion;
        if (inWorldPosition)
        {
            result = (input - (Vector2)CharacterViewer.WorldZero.position) / proportion;
        }
        // Offsets shorter than 0.001 snap to exactly zero.
        if (result.magnitude < 0.001)
        {
            result = Vector2.zero;
        }

        return result;
    }
}
