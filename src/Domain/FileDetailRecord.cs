namespace Commonplace.Domain
{
	/// <summary>
	/// A file shown without a preview; also the record that the bulk edit fills.
	/// </summary>
	public class FileDetailRecord : DetailRecord
	{
		public override DetailControl CreateDetailControl ()
		{
			return new DetailControl (this);
		}
	}
}
