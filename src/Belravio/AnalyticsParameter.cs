/*
 * Each constructor stores the name, the value boxed as object, and a Type tag matching the
 * overload used, so a consumer can switch on Type to cast Value back.
 */
namespace Belravio
{
	///<summary>
	/// アナリティクスのパラメータ
	///</summary>
	public class AnalyticsParameter
	{
		public enum ValueType
		{
			Int,
			Long,
			Double,
			String,
		}

		public string Name;
		/// <summary>
		/// Boxed; cast it to the CLR type that Type names.
		/// </summary>
		public object Value;
		public ValueType Type;

		public AnalyticsParameter(string name, int value)
		{
			Name = name;
			Value = value;
			Type = ValueType.Int;
		}

		public AnalyticsParameter(string name, long value)
		{
			Name = name;
			Value = value;
			Type = ValueType.Long;
		}

		public AnalyticsParameter(string name, double value)
		{
			Name = name;
			Value = value;
			Type = ValueType.Double;
		}

		public AnalyticsParameter(string name, string value)
		{
			Name = name;
			Value = value;
			Type = ValueType.String;
		}
	}
}
