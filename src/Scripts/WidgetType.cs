/*
 * Lists the widget kinds, as an enum Unity can serialize.
 */
using UnityEngine;

[System.Serializable]
public enum WidgetType {
	/// <summary>
	/// Members number from zero in order, so reordering changes stored values.
	/// </summary>
	OneButton,
	TwoButtons,
	ThreeButtons,
	AutoSlider,
	AssHole,
	LongText,
	ManualSlider,
	OneLineInput,
	SimpleTexture
}
