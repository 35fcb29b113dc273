/*
 * Returns, without throwing, an ArgumentOutOfRangeException whose message repeats the parameter
 * name.
 */
using System;

namespace GarteTo.DataModel
{
	public static class ExceptionBuilder
	{
		public static class UnknownObjectExceptions
		{
			public static Exception UnknownEnum(string name)
			{
				return new ArgumentOutOfRangeException(name, "Unknown enumeration value: " + name);
			}
		}
	}
}
