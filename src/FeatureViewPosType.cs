/// <summary>
/// Names feature view positions, with MIDDLE as its only value.
/// </summary>
public enum FeatureViewPosType {
	MIDDLE
}
