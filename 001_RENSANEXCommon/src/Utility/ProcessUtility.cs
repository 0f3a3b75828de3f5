/*
 * Finds and ends processes by id or by name on Windows. Parent ids come from
 * NtQueryInformationProcess on a handle from OpenProcess. GetChildProcessIds builds the descendant
 * list by comparing each running process's parent id with the target, and KillTree kills that list
 * before the target itself. The name-based methods check for processes, or end them by first
 * asking them to close and then killing those that remain.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;


namespace RENSANEX.Common.Utility
{
	public class ProcessUtility
	{
		#region OpenProcess
		/// <summary>
		/// Handles are kept as int, and 0 means the open failed, which GetParentProcessId checks
		/// before querying.
		/// </summary>
		[DllImport("KERNEL32.DLL", SetLastError=false)]
		private static extern int OpenProcess(eDesiredAccess dwDesiredAccess, bool bInheritHandle, int dwProcessId);
		#endregion
		
		#region CloseProcessHandle
		[DllImport("KERNEL32.DLL", SetLastError=false)]
		private static extern int CloseHandle(int hObject);
		#endregion

		#region GetProcessInformation
		/// <summary>
		/// Values are implicit positions from 0, so ProcessBasicInformation is 0. Inserting or
		/// reordering members would change the information class passed to the native query.
		/// </summary>
		private enum PROCESSINFOCLASS : int
		{
			ProcessBasicInformation,
			ProcessQuotaLimits,
			ProcessIoCounters,
			ProcessVmCounters,
			ProcessTimes,
			ProcessBasePriority,
			ProcessRaisePriority,
			ProcessDebugPort,
			ProcessExceptionPort,
			ProcessAccessToken,
			ProcessLdtInformation,
			ProcessLdtSize,
			ProcessDefaultHardErrorMode,
			ProcessIoPortHandlers,
			ProcessPooledUsageAndLimits,
			ProcessWorkingSetWatch,
			ProcessUserModeIOPL,
			ProcessEnableAlignmentFaultFixup,
			ProcessPriorityClass,
			ProcessWx86Information,
			ProcessHandleCount,
			ProcessAffinityMask,
			ProcessPriorityBoost,
			MaxProcessInfoClass
		}

		[DllImport("NTDLL.DLL", SetLastError=false)]
		private static extern int NtQueryInformationProcess(int hProcess, PROCESSINFOCLASS pic, ref PROCESS_BASIC_INFORMATION pbi,int cb, ref int pSize);

		//ClassInformation - ProcessBasicInformation
		private struct PROCESS_BASIC_INFORMATION 
		{
			public Int32	ExitStatus;
			public Int32	PebBaseAddress;
			public Int32	AffinityMask;
			public Int32	BasePriority;
			public Int32	UniqueProcessId;
			public Int32	InheritedFromUniqueProcessId;
			/// <summary>
			/// Six 32-bit fields make 24 bytes, and this is passed as the buffer length.
			/// </summary>
			public Int32 Size{ get {return 6*4;}}
		}
		#endregion

		/// <summary>
		/// Win32 process access rights, combinable with |. Only PROCESS_QUERY_INFORMATION is used
		/// in this class.
		/// </summary>
		[Flags]
		private enum eDesiredAccess : int {
			DELETE = 0x00010000,
			READ_CONTROL = 0x00020000,
			WRITE_DAC = 0x00040000,
			WRITE_OWNER = 0x00080000,
			SYNCHRONIZE = 0x00100000,
			STANDARD_RIGHTS_ALL = 0x001F0000,
			PROCESS_TERMINATE = 0x00000001,
			PROCESS_CREATE_THREAD = 0x00000002,
			PROCESS_SET_SESSIONID = 0x00000004,
			PROCESS_VM_OPERATION = 0x00000008,
			PROCESS_VM_READ = 0x00000010,
			PROCESS_VM_WRITE = 0x00000020,
			PROCESS_DUP_HANDLE = 0x00000040,
			PROCESS_CREATE_PROCESS = 0x00000080,
			PROCESS_SET_QUOTA = 0x00000100,
			PROCESS_SET_INFORMATION = 0x00000200,
			PROCESS_QUERY_INFORMATION = 0x00000400,
			PROCESS_ALL_ACCESS = 0x00100FFF
		}

		/// <summary>
		/// Descendants are killed first, in the depth-first order GetChildProcessIds returns, and
		/// then the target. Nothing is caught, so a process that has already exited makes
		/// GetProcessById or Kill throw, and the remaining kills do not happen.
		/// </summary>
		public static void KillTree(int processToKillId)
		{
			int[] childs = GetChildProcessIds(processToKillId);

			foreach(int child in childs) 
			{
				using(Process process = Process.GetProcessById(child)) 
				{
					process.Kill();
				}
			}

			using(Process process = Process.GetProcessById(processToKillId)) 
			{
				process.Kill();
			}
		}

		/// <summary>
		/// Returns the parent's id, or 0 when the process cannot be opened or the query returns -1.
		/// Once a handle is opened it is closed in every case.
		/// </summary>
		public static int GetParentProcessId(int processId)
		{
			int retVal = 0;
			int handle = OpenProcess(eDesiredAccess.PROCESS_QUERY_INFORMATION, false, processId);
			if(handle != 0) 
			{
				try 
				{
					PROCESS_BASIC_INFORMATION ProcInfo = new PROCESS_BASIC_INFORMATION();
					int retLen=0;
					// Only -1 counts as a failed query. Any other return value takes
					// InheritedFromUniqueProcessId.
					if((-1) != NtQueryInformationProcess(handle, 
							PROCESSINFOCLASS.ProcessBasicInformation,
							ref ProcInfo,
							ProcInfo.Size,
							ref retLen)) 
					{
						retVal = ProcInfo.InheritedFromUniqueProcessId;
					}
				} 
				finally 
				{
					CloseHandle(handle);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Depth-first: each child is added, followed by its own descendants. For example, children
		/// 10 and 20, where 10 owns 11, give 10, 11, 20. Each level rescans every running process,
		/// so the cost grows with both the process count and the tree size.
		/// </summary>
		public static int[] GetChildProcessIds(int parentProcessId)
		{
			ArrayList childProcessIds = new ArrayList();
			Process[] processes = Process.GetProcesses();
			foreach(Process process in processes) 
			{
				int tmpProcId = process.Id;
				// Only the id is needed, so the Process object is released before the parent
				// lookup.
				process.Dispose();
				if(parentProcessId == GetParentProcessId(tmpProcId)) 
				{
					childProcessIds.Add(tmpProcId);
					childProcessIds.AddRange(GetChildProcessIds(tmpProcId));
				}
			}
			return (int[]) childProcessIds.ToArray(typeof(int));
		}

		public static bool IsExistProcess(string processName) 
		{
			return IsExistProcess(new string[] { processName });
		}

		/// <summary>
		/// Names are given without the .exe extension. The first name with a running match returns
		/// true; an empty array, or any error after tracing, returns false.
		/// </summary>
		public static bool IsExistProcess(string[] processName)
		{
			bool retVal = false;
			try 
			{
				foreach (string process in processName) 
				{
					Process[] procs = Process.GetProcessesByName(process);

					if (procs.Length != 0)
					{
						retVal = true;
						break;
					}
				}
			} 
			catch(InvalidOperationException e) 
			{
				Trace.WriteLine(e.ToString());
			} 
			catch(Exception e) 
			{
				Trace.WriteLine(e.ToString());
			}
			return retVal;
		}

		public static int SafeProcessKill(string processName) 
		{
			return SafeProcessKill(new string[] { processName });
		}

		/// <summary>
		/// Works in two passes: it asks each matching process to close its main window, waits one
		/// second, then kills whatever still runs under those names. Failures in the first pass are
		/// traced and skipped, while a failure in the kill pass is thrown to the caller. The return
		/// value is always 0.
		/// </summary>
		public static int SafeProcessKill(string[] processName) 
		{
			int retVal = 0;

			try 
			{
				foreach (string process in processName) 
				{
					Process[] procs = Process.GetProcessesByName(process);
					foreach (Process proc in procs)
					{
						proc.CloseMainWindow();
						// Close releases only this Process object; it does not end the process.
						proc.Close();
					}
				}
			} 
			catch(PlatformNotSupportedException e) 
			{
				Trace.WriteLine(e.Message);
			} 
			catch(InvalidOperationException e) 
			{
				Trace.WriteLine(e.Message);
			} 
			catch(Exception e) 
			{
				Trace.WriteLine(e.Message);
			}

			// This fixed one-second pause is the only grace period before the kill pass.
			Thread.Sleep(1000);

			try 
			{
				foreach (string process in processName) 
				{
					Process[] procs = Process.GetProcessesByName(process);
					foreach (Process proc in procs)
					{
						proc.Kill();
						proc.Close();
					}
				}
			} 
			catch(Exception e) 
			{
				throw e;
			}
			return retVal;
		}
	}
}
