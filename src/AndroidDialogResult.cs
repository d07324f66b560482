/// <summary>
/// The outcome a native dialog or rate-us popup reports when it finishes.
/// </summary>
public enum AndroidDialogResult
{
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5
}
