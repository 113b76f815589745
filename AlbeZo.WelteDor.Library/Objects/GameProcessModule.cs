/*
 * GameProcessModule describes one module loaded in a process: its name, file name, memory size and
 * base address. The address is kept as text, and nothing here fills the properties in.
 */
namespace AlbeZo.WelteDor.Library.Objects
{
	public class GameProcessModule
	{
		protected string name;
		/// <summary>
		/// A null value means the size is not known.
		/// </summary>
		protected int? memorySize;
		protected string baseAddress;
		protected string fileName;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public int? MemorySize
		{
			get
			{
				return memorySize;
			}
			set
			{
				memorySize = value;
			}
		}

		public string BaseAddress
		{
			get
			{
				return baseAddress;
			}
			set
			{
				baseAddress = value;
			}
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}
	}
}
