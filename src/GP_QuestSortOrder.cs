/*
 * Sort orders 0 and 1, with recently-updated-first as the zero default.
 */
using UnityEngine;

public enum GP_QuestSortOrder {
	SORT_ORDER_RECENTLY_UPDATED_FIRST = 0,
	SORT_ORDER_ENDING_SOON_FIRST = 1
}
