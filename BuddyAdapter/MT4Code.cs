namespace MT4TestBuddy
{
	/// <summary>
	/// MT4's order-type constants, as the MT4 side reads them back from the open command.
	/// </summary>
	public class MT4Code
	{
		public const int OP_BUY = 0;
		public const int OP_SELL = 1;
		public const int OP_BUYLIMIT = 2;
		public const int OP_SELLLIMIT = 3;
		public const int OP_BUYSTOP = 4;
		public const int OP_SELLSTOP = 5;
	}
}
