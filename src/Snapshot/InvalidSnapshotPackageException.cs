using System;

namespace Quest.Schema.Common.Interfaces.Snapshot
{
	/// <summary>
	/// Is thrown when an invalid snapshot package is loaded.
	/// </summary>
	public sealed class InvalidSnapshotPackageException : Exception
	{
		/// <summary>
		/// Initializes a new instance of InvalidSnapshotPackageException.
		/// </summary>
		public InvalidSnapshotPackageException()
			:
            base()
		{
		}

		/// <summary>
		/// Initializes a new instance of InvalidSnapshotPackageException.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public InvalidSnapshotPackageException(string message)
			:
            base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of InvalidSnapshotPackageException.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		public InvalidSnapshotPackageException(string message, Exception innerException)
			:
            base(message, innerException)
		{
		}
	}
}
