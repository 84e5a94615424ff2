/*
 * Holds reflection data for one member: its MemberInfo, whether it is a field, and a Type.
 */
using System;

namespace LitJson
{
	internal struct PropertyMetadata
	{
		public global::System.Reflection.MemberInfo Info;

		public bool IsField;

		public global::System.Type Type;
	}
}
