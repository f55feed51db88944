/*
 * Audio file record; inherits all FileDetailRecord behaviour, including its plain panel.
 */
namespace Commonplace.Domain
{
	public class AudioDetailRecord : FileDetailRecord
	{
	}
}
