/// <summary>
/// Draws the simulation's collision boxes (environment collision boxes, hurt boxes, hit boxes) and shows each kind on demand
/// </summary>
public interface IStellarCollisionsVisualizer
{
    void Initialize(StellarCollisionsVisualizerData visualizerData);

    bool GetECBsVisible();
    void SetECBsVisible(bool value);

    bool GetHurtBoxesVisible();
    void SetHurtBoxesVisible(bool value);

    bool GetHitBoxesVisible();
    void SetHitBoxesVisible(bool value);
}
