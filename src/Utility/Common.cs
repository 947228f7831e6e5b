namespace VerticalMenu.Utility
{
	/// <summary>
	/// 浮点数比较
	/// </summary>
	public static class Common
	{
		/// <summary>
		/// Two doubles closer than this count as equal.
		/// </summary>
		public const double Tolerance = 1e-9;

		/// <summary>
		/// a is below b by more than the tolerance.
		/// </summary>
		public static bool LessThan(double a, double b, double tolerance)
		{
			return b - a > tolerance;
		}

		/// <summary>
		/// a is below b, or equal to it within the tolerance.
		/// </summary>
		public static bool Lessthan_Or_Equal(double a, double b)
		{
			return a - b <= Tolerance;
		}

		/// <summary>
		/// a is above b by more than the tolerance.
		/// </summary>
		public static bool GreaterThan(double a, double b)
		{
			return a - b > Tolerance;
		}
	}
}
