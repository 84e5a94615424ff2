/*
 * Flags, so values combine bitwise: for example, Enter | Exit gives 1 + 4 = 5.
 */
using System;

namespace BrireRel
{
	[Flags]
	public enum TriggerEvent
	{
		Enter = 1,
		Stay = 2,
		Exit = 4
	}
}
