/*
 * Base class for validating product codes
 */ 
public abstract class ProductCodeCheck {
	// CODE_VALIDATION constants
	public const int NOT_INITIALIZED = -3;
	/// <summary>
	/// Results below 0 are failures, and 0 means the code was already used.
	/// </summary>
	public const int CONNECTION_ERROR = -2;
	public const int INVALID_CODE = -1;
	public const int ALREADY_USED_CODE = 0;
}
