/*
 * Thirty-two pocket identifiers; each member's value equals its suffix, so Pocket_0 is 0 and
 * Pocket_31 is 31, letting int casts map directly.
 */
namespace Ui.Enumerations
{
	public enum PocketNumbers
	{
		Pocket_0,
		Pocket_1,
		Pocket_2,
		Pocket_3,
		Pocket_4,
		Pocket_5,
		Pocket_6,
		Pocket_7,
		Pocket_8,
		Pocket_9,
		Pocket_10,
		Pocket_11,
		Pocket_12,
		Pocket_13,
		Pocket_14,
		Pocket_15,
		Pocket_16,
		Pocket_17,
		Pocket_18,
		Pocket_19,
		Pocket_20,
		Pocket_21,
		Pocket_22,
		Pocket_23,
		Pocket_24,
		Pocket_25,
		Pocket_26,
		Pocket_27,
		Pocket_28,
		Pocket_29,
		Pocket_30,
		Pocket_31
	}
}
