namespace GARRETEC.API.Entity
{
	/// <summary>
	/// Website user types, as the website stores them in a session's "usertype".
	/// </summary>
	public enum Role
	{
		Customer = 1,
		Supplier = 2,
		Validator = 3
	}
}
