/*
 * Wraps file-system work behind int-returning methods: listing, deleting, backing up, renaming,
 * locking, reading and writing files. A result of 0 means success and a negative code means
 * failure, with the failure text left in LastErrorMessage. The path-based read and write overloads
 * open a FileStream and hand it to the matching stream overload, which does the I/O and closes the
 * stream itself. When crypto_gbn is "SPHINXDB", the data also passes through the SphinxUtility
 * instance: it is encrypted for mode "E" and decrypted for any other mode. FileLock and FileUnLock
 * share a per-instance table of handles keyed by path, so a file must be unlocked through the same
 * instance that locked it.
 */
using RENSANEX.Crypto.Utility;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RENSANEX.Database.Management
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets a remote caller hold a proxy to this instance, so the
    /// error text and lock table below stay with this one object rather than being copied.
    /// </summary>
    [Serializable]
    public class FileManager : MarshalByRefObject
    {
        #region - Property
        /// <summary>
        /// A single crypto helper created in the constructor and used by every read or write
        /// overload that receives "SPHINXDB".
        /// </summary>
        private SphinxUtility _Sphinx { get; set; }
        /// <summary>
        /// Maps the path string, exactly as passed to FileLock, to the open handle holding that
        /// lock. Two spellings of the same file count as different keys.
        /// </summary>
        private Dictionary<string, SafeFileHandle> _FileLockList { get; set; }
        /// <summary>
        /// Holds only the stream from the most recent FileLock or FileUnLock call. Earlier locks
        /// are tracked solely through the handles in _FileLockList.
        /// </summary>
        public FileStream _LockFile { get; set; }
        /// <summary>
        /// Shared by all methods. Nested calls such as ReadFiles(FS, ...) overwrite it, so after an
        /// outer failure it holds the inner call's message.
        /// </summary>
        private string _szLastErrorMessage = string.Empty;
        public string LastErrorMessage
        {
            get { return _szLastErrorMessage; }
        }
        #endregion

        #region - Method
        public FileManager()
        {
            _Sphinx = new SphinxUtility();
            _FileLockList = new Dictionary<string, SafeFileHandle>();
        }

        /// <summary>
        /// 디렉토리와 파일명을 합쳐 전체 경로를 반환
        /// </summary>
        /// <param name="sDirectory"></param>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        private string GetFullPath(string sDirectory, string sFileName)
        {
            // With no directory the file name is returned alone. Otherwise a backslash is added
            // only if missing, e.g. ("C:\data", "a.txt") and ("C:\data\", "a.txt") both give
            // "C:\data\a.txt".
            if (string.IsNullOrEmpty(sDirectory))
                return sFileName;
            if (sDirectory[sDirectory.Length - 1] != '\\')
                sDirectory += "\\";

            return sDirectory + sFileName;
        }

        /// <summary>
        /// 디렉토리 생성
        /// </summary>
        /// <param name="sPath"></param>
        private void CreateDirectory(string sPath)
        {
            // An empty path is ignored rather than treated as an error. An existing directory is
            // left untouched, so calling this repeatedly is harmless.
            if (string.IsNullOrEmpty(sPath)) return; //생성할 경로가 없으면 return 
            DirectoryInfo di = new DirectoryInfo(sPath);
            if (!di.Exists)     //디렉터리가 없으면 생성한다
                di.Create();
        }

        /// <summary>
        /// 유효성 검증
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        private int Validation(string sPath)
        {
            //경로 입력 여부
            if (string.IsNullOrEmpty(sPath))
            {
                // Only null or empty is rejected here. Bad characters or missing files surface
                // later as exceptions or existence checks in the callers.
                _szLastErrorMessage = "파일 경로를 확인해주세요.";
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Directory 안의 파일 목록을 반환
        /// </summary>
        /// <param name="sDirectory">경로</param>
        /// <param name="sExtension">파일확장자</param>
        /// <param name="sPattern">파일패턴</param>
        /// <returns></returns>
        public string[] GetFiles(string sDirectory, string sExtension, string sPattern)
        {
            // Error codes: null on a missing or empty directory, otherwise an array of full paths
            // that may be empty.
            _szLastErrorMessage = "";
            if (string.IsNullOrEmpty(sDirectory))
            {
                _szLastErrorMessage = "디렉토리 경로를 재설정해주세요.";
                return null;
            }

            DirectoryInfo DI = new DirectoryInfo(sDirectory);

            //디렉토리가 존재하는지 여부
            if (!DI.Exists)
            {
                _szLastErrorMessage = "디렉토리 경로를 재설정해주세요.";
                return null;
            }

            // Normalises the extension so "txt" and ".txt" behave alike.
            if (!string.IsNullOrEmpty(sExtension) && sExtension[0] != '.')
                sExtension = "." + sExtension;

            ArrayList oList = new ArrayList();
            // The search mask is prefix, then "*", then extension: sPattern "LOG" with sExtension
            // "txt" gives "LOG*.txt". A null pattern concatenates as empty, giving "*.txt". An
            // empty extension gives "LOG*".
            FileInfo[] fileList = DI.GetFiles(sPattern + "*" + sExtension);

            foreach (FileInfo fileinfo in fileList)
                oList.Add(this.GetFullPath(fileinfo.DirectoryName, fileinfo.Name));

            return (string[])oList.ToArray(typeof(string));
        }

        /// <summary>
        /// 대상 파일 삭제
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public int DeleteFiles(string sPath)
        {
            // Returns 0 on success, -1 for an empty path, -2 if the file is absent, -3 for an
            // IOException (for example, the file is in use) and -4 for any other exception.
            try
            {
                _szLastErrorMessage = "";

                //파일 경로 유효성 검증
                if (Validation(sPath) != 0)
                    return -1;

                FileInfo source = new FileInfo(sPath);

                //삭제할 대상이 존재하는지 여부
                if (!source.Exists)
                {
                    // A missing file is reported as an error rather than treated as already
                    // deleted.
                    _szLastErrorMessage = "삭제대상이 존재하지 않습니다.";
                    return -2;
                }

                //대상 파일 삭제
                source.Delete();
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                return -3;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                return -4;
            }

            return 0;
        }

        /// <summary>
        /// 대상 경로의 'BACKUP' 디렉토리 안으로 백업.
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public int BackupFiles(string sPath)
        {
            // Builds the destination as a BACKUP subfolder beside the file, e.g. "C:\db\a.dat"
            // becomes "C:\db\BACKUP\a.dat". A file at a root such as "C:\a.dat" goes to
            // "C:\BACKUP\a.dat", because the trailing backslash check avoids a doubled separator.
            _szLastErrorMessage = "";

            //파일 경로 유효성 검증
            if (Validation(sPath) != 0)
                return -1;

            string sFolder = "BACKUP";
            FileInfo source = new FileInfo(sPath);

            //백업 대상의 파일이 존재하는지 여부
            if (!source.Exists)
            {
                _szLastErrorMessage = "파일이 존재하지 않습니다.";
                return -2;
            }

            StringBuilder sb = new StringBuilder(source.DirectoryName);
            if (sb[sb.Length - 1] != '\\')
                sb.Append('\\');

            sb.Append(sFolder);
            sb.Append('\\');

            // The two-argument overload creates the BACKUP folder and performs the copy. Its
            // codes, not this method's, are returned from here on.
            return BackupFiles(sPath, sb.ToString() + source.Name);
        }

        /// <summary>
        /// 파일 복사
        /// </summary>
        /// <param name="sPathSrc"></param>
        /// <param name="sPathDes"></param>
        /// <returns></returns>
        public int BackupFiles(string sPathSrc, string sPathDes)
        {
            // Returns 0 on success, -1 if the source is missing, -2 if the destination exists
            // (nothing is overwritten), -3 for an IOException and -4 for other exceptions.
            try
            {
                _szLastErrorMessage = "";

                FileInfo source = new FileInfo(sPathSrc);
                // The destination folder is created before the source check, so it can exist even
                // when the method then returns -1.
                FileInfo des = new FileInfo(sPathDes);

                //없으면 폴더를 강제로 생성한다
                CreateDirectory(des.DirectoryName);

                //소스 파일이 존재하는지 여부
                if (!source.Exists)
                {
                    _szLastErrorMessage = "파일이 존재하지 않습니다.";
                    return -1;
                }

                //백업 대상 파일이 이미 존재하는지 여부
                if (des.Exists)
                {
                    _szLastErrorMessage = "파일이 이미 존재합니다.";
                    return -2;
                }

                //대상파일로 복사
                source.CopyTo(sPathDes);
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                return -3;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                return -4;
            }

            return 0;
        }

        /// <summary>
        /// 대상 파일의 이름을 변경
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="sNewName"></param>
        /// <returns></returns>
        public int RenameFiles(string sPath, string sNewName)
        {
            // Codes: -1 empty path, -2 empty new name, -3 missing source, -4 name already taken,
            // -5 IOException, -6 other exception.
            try
            {
                _szLastErrorMessage = "";

                //파일 경로 유효성 검증
                if (Validation(sPath) != 0)
                    return -1;

                //이름변경 명
                if (string.IsNullOrEmpty(sNewName))
                {
                    _szLastErrorMessage = "새로운 파일명을 확인해주세요.";
                    return -2;
                }

                FileInfo source = new FileInfo(sPath);

                //대상파일이 존재하는지 여부
                if (!source.Exists)
                {
                    _szLastErrorMessage = "파일이 존재하지 않습니다.";
                    return -3;
                }

                // The new name is joined to the source's own directory, so a plain file name keeps
                // the file in the same folder. For "C:\db\a.dat" and "b.dat" the target is
                // "C:\db\b.dat".
                string sDes = source.DirectoryName;
                if (sDes[sDes.Length - 1] != '\\')
                    sDes += "\\";

                sDes += sNewName;

                //이동될 파일이 이미 존재하는지 여부
                if (File.Exists(sDes))
                {
                    _szLastErrorMessage = "파일이 이미 존재합니다.";
                    return -4;
                }

                //대상파일을 이름을 변경시킨다
                source.MoveTo(sDes);
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                return -5;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                return -6;
            }

            return 0;
        }

        /// <summary>
        /// 대상 파일 잠금 (다른 프로세스에서는 사용 불가)
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public int FileLock(string sPath)
        {
            // Codes: -1 empty path, -4 path already locked by this instance, -2 IOException (for
            // example, another process holds the file), -3 other exception.
            try
            {
                _szLastErrorMessage = "";

                //파일 경로 유효성 검증
                if (Validation(sPath) != 0)
                    return -1;

                // The duplicate check comes before opening, because a second open with
                // FileShare.None would fail anyway, and the table must not get a second entry for
                // the same key.
                if (_FileLockList.ContainsKey(sPath))
                {
                    //lock 에 예외 발생
                    _szLastErrorMessage = string.Format($"{sPath}\n파일은 다른 프로세스에서 사용 중이므로 프로세스에서 액세스할 수 없습니다.");
                    return -4;
                }

                //읽기 전용으로 파일 오픈
                _LockFile = new FileStream(sPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
                // Also takes a region lock over the whole current length. FileUnLock releases it
                // with the same offset and length.
                _LockFile.Lock(0, _LockFile.Length);

                // Only the handle is stored. FileUnLock rebuilds a stream around it to release the
                // lock.
                _FileLockList.Add(sPath, _LockFile.SafeFileHandle);
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                return -2;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                return -3;
            }

            return 0;
        }

        /// <summary>
        /// 대상 파일 해제
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public int FileUnLock(string sPath)
        {
            try
            {
                // Unlike the other methods, LastErrorMessage is not cleared here, so after a
                // successful unlock it still holds whatever an earlier call left.
                if (!_FileLockList.ContainsKey(sPath))
                {
                    //락 상태가 아님
                    _szLastErrorMessage = string.Format($"잠김상태의 파일이 아닙니다.");
                    return -1;
                }

                //Lock된 파일을 다시 읽기모드로 오픈
                SafeFileHandle safeFileHandle = _FileLockList[sPath];
                // Wraps the stored handle in a new stream so Unlock and Close can be called on it.
                // The read access matches how FileLock opened the file.
                _LockFile = new FileStream(safeFileHandle, System.IO.FileAccess.Read);

                //스트림이 Lock 상태가 아닌경우 잠금해제할 필요가 없으므로 종료
                if (!_LockFile.CanSeek)
                    return 0;

                _LockFile.Unlock(0, _LockFile.Length);
                // Closing releases the handle, so the file becomes available to others, and the
                // entry is removed so the path can be locked again.
                _LockFile.Close();

                _FileLockList.Remove(sPath);
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                return -3;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                return -4;
            }

            return 0;
        }

        /// <summary>
        /// text 읽기
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="sData">out 읽어진 Data</param>
        /// <returns></returns>
        public int ReadFiles(string sPath, out string sData)
        {
            // The empty crypto_gbn selects the plain path in the full overload, so the text comes
            // back unchanged.
            return ReadFiles(sPath, "", "", out sData);
        }
        public int ReadFiles(string sPath, string crypto_gbn, string read_gbn, out string sData)
        {
            // sData is "" on every failure. It is also "" with a 0 result when crypto_gbn is
            // non-empty but not "SPHINXDB", since neither branch below runs.
            sData = "";

            try
            {
                _szLastErrorMessage = "";

                //파일 경로 유효성 검증
                if (Validation(sPath) != 0)
                    return -1;

                using (FileStream FS = new FileStream(sPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None))
                {
                    string sTempData = "";
                    // The stream overload closes FS itself. Any failure there is collapsed to -4,
                    // and LastErrorMessage keeps the inner reason.
                    if (ReadFiles(FS, out sTempData) != 0)
                        return -4;

                    //암복호화 연동하지 않을 경우
                    if (string.IsNullOrEmpty(crypto_gbn))
                    {
                        sData = sTempData;
                        return 0;
                    }

                    //Sphinx DB 연동 시 복호화 ( 암호화 or 복호화)
                    if (crypto_gbn.ToUpper() == "SPHINXDB")
                    {
                        int iRet = 0;
                        // Mode "E" encrypts the file's text. Any other read_gbn value, including
                        // empty, decrypts it. A negative Sphinx result is passed through
                        // unchanged, with that utility's message copied.
                        if (read_gbn == "E") //암호화
                        {
                            iRet = _Sphinx.EncryptToBase64(sTempData, out sData);
                            if (iRet < 0)
                            {
                                _szLastErrorMessage = _Sphinx.LastErrorMessage;
                                return iRet;
                            }
                        }
                        else //복호화
                        {
                            iRet = _Sphinx.DecryptToBase64(sTempData, out sData);
                            if (iRet < 0)
                            {
                                _szLastErrorMessage = _Sphinx.LastErrorMessage;
                                return iRet;
                            }
                        }
                    }
                }
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                return -2;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                return -3;
            }

            return 0;
        }

        /// <summary>
        /// StreamReader으로 reader
        /// </summary>
        /// <param name="FS"></param>
        /// <param name="sData">out 읽어진 Data</param>
        /// <returns></returns>
        public int ReadFiles(FileStream FS, out string sData)
        {
            // Codes: -1 null stream, -2 not readable, -3 IOException, -4 other exception. The
            // stream is closed in every case that reaches the finally block.
            sData = "";

            try
            {
                _szLastErrorMessage = "";

                //현재 파일스트림의 유효성 검증
                if (FS == null)
                {
                    _szLastErrorMessage = "현재 스트림이 잘못 되었습니다.";
                    return -1;
                }

                //읽기가 가능한 상태인지 확인
                if (!FS.CanRead)
                {
                    _szLastErrorMessage = "현재 스트림이 읽기를 지원하지 않습니다.";
                    return -2;
                }

                // Disposing the reader also closes FS, so the Close in finally runs on an
                // already-closed stream, which FileStream tolerates. ReadToEnd decodes as UTF-8
                // unless a byte-order mark indicates otherwise.
                using (StreamReader reader = new StreamReader(FS))
                {
                    sData = reader.ReadToEnd();
                }
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                return -3;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                return -4;
            }
            finally
            {
                FS.Close();
            }

            return 0;
        }

        /// <summary>
        /// binary 읽기
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public int ReadFiles(string sPath, out byte[] buffer)
        {
            // Same flow as the text version, but for raw bytes: empty crypto_gbn returns the
            // file's bytes as read.
            return ReadFiles(sPath, "", "", out buffer);
        }
        public int ReadFiles(string sPath, string crypto_gbn, string read_gbn, out byte[] buffer)
        {
            // buffer stays null on failure, and also with a 0 result when crypto_gbn is neither
            // empty nor "SPHINXDB".
            buffer = null;

            try
            {
                _szLastErrorMessage = "";

                //파일 경로 유효성 검증
                if (Validation(sPath) != 0)
                    return -1;

                using (FileStream FS = new FileStream(sPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None))
                {
                    byte[] TEMP_BUFFER = null;
                    if (ReadFiles(FS, out TEMP_BUFFER) != 0)
                        return -4;

                    //암복호화 연동하지 않을 경우
                    if (string.IsNullOrEmpty(crypto_gbn))
                    {
                        // A fresh array is filled from the read buffer, so the caller gets a copy
                        // the size of the file.
                        buffer = new byte[TEMP_BUFFER.Length];
                        Array.Copy(TEMP_BUFFER, buffer, TEMP_BUFFER.Length);
                        return 0;
                    }

                    //Sphinx DB 연동 시 복호화 ( 암호화 or 복호화)
                    if (crypto_gbn.ToUpper() == "SPHINXDB")
                    {
                        int iRet = 0;
                        // Mode "E" encrypts the bytes. Any other read_gbn value decrypts them. A
                        // negative Sphinx result is returned as is.
                        if (read_gbn == "E") //암호화
                        {
                            iRet = _Sphinx.EncryptToBinary(TEMP_BUFFER, out buffer);
                            if (iRet < 0)
                            {
                                _szLastErrorMessage = _Sphinx.LastErrorMessage;
                                return iRet;
                            }
                        }
                        else //복호화
                        {
                            iRet = _Sphinx.DecryptToBinary(TEMP_BUFFER, out buffer);
                            if (iRet < 0)
                            {
                                _szLastErrorMessage = _Sphinx.LastErrorMessage;
                                return iRet;
                            }
                        }
                    }
                }
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                return -2;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                return -3;
            }

            return 0;
        }

        /// <summary>
        /// BinaryReader로 reader
        /// </summary>
        /// <param name="FS"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public int ReadFiles(FileStream FS, out byte[] buffer)
        {
            // Codes: -1 null stream, -2 not readable, -3 IOException, -4 other exception. FS is
            // closed in finally in every case.
            buffer = null;

            try
            {
                _szLastErrorMessage = "";

                //현재 파일스트림의 유효성 검증
                if (FS == null)
                {
                    _szLastErrorMessage = "현재 스트림이 잘못 되었습니다.";
                    return -1;
                }

                //읽기가 가능한 상태인지 확인
                if (!FS.CanRead)
                {
                    _szLastErrorMessage = "현재 스트림이 읽기를 지원하지 않습니다.";
                    return -2;
                }

                // The array is sized from the stream length before reading, so bytes not reached
                // before end of stream stay zero.
                buffer = new byte[FS.Length];

                //파일의 사이즈를 구함
                int iSize = (int)FS.Length;
                int iStartIndex = 0;

                // Read may return fewer bytes than asked for, so the loop advances the offset
                // until the whole length is read. For a 10-byte file read as 6 then 4, the offsets
                // are 0 then 6, and iSize goes 10, 4, 0. A zero-byte read means end of stream and
                // stops the loop.
                while (iSize > 0)
                {
                    //파일에서 읽은 문자열들을 buffer 배열에 담는다
                    int count = FS.Read(buffer, iStartIndex, iSize);
                    if (count == 0)
                    {
                        break;
                    }
                    iStartIndex += count;
                    iSize -= count;
                }
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                return -3;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                return -4;
            }
            finally
            {
                FS.Close();
            }

            return 0;
        }

        /// <summary>
        /// 바이너리 writer
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public int WriteFiles(string sPath, byte[] buffer)
        {
            // The empty crypto_gbn means no SPHINXDB branch runs, so the bytes are written
            // unchanged.
            return WriteFiles(sPath, buffer, "", "");
        }
        public int WriteFiles(string sPath, byte[] buffer, string crypto_gbn, string write_gbn)
        {
            // Codes: -1 empty path, -2 null buffer, -3 IOException, -4 other exception. Otherwise
            // the result of the stream overload, or a negative Sphinx code, is returned.
            FileStream FS = null;
            try
            {
                _szLastErrorMessage = "";

                //파일 경로 유효성 검증
                if (Validation(sPath) != 0)
                    return -1;

                //현재 데이터의 유효성 검증
                if (buffer == null)
                {
                    _szLastErrorMessage = "현재 데이터가 잘못 되었습니다.";
                    return -2;
                }

                //파일스트림 쓰기모드로 오픈
                FS = new FileStream(sPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);

                //Sphinx DB 연동 시 암호화 ( 암호화 or 복호화)
                if (crypto_gbn.ToUpper() == "SPHINXDB")
                {
                    byte[] baData;
                    // Mode "E" encrypts before writing. Any other write_gbn decrypts. In both
                    // branches the stream overload closes FS, so the Dispose afterwards is only a
                    // repeat close.
                    if (write_gbn == "E")
                    {
                        //sData 암호화
                        int iRet = _Sphinx.EncryptToBinary(buffer, out baData);
                        if (iRet >= 0)
                        {
                            //sData 파일쓰기
                            int ret = WriteFiles(FS, baData);
                            FS.Dispose();

                            return ret;
                        }

                        _szLastErrorMessage = _Sphinx.LastErrorMessage;
                        FS.Close();

                        return iRet;
                    }
                    else
                    {
                        //sData 복호화
                        int iRet = _Sphinx.DecryptToBinary(buffer, out baData);

                        if (iRet >= 0)
                            return WriteFiles(FS, baData); //sData 파일쓰기

                        _szLastErrorMessage = _Sphinx.LastErrorMessage;
                        FS.Close();

                        return iRet;
                    }
                }
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                if (FS != null) FS.Close();
                return -3;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                if (FS != null) FS.Close();
                return -4;
            }

            // Reached only when crypto_gbn is not "SPHINXDB": the raw bytes are written as given.
            int retWrite = WriteFiles(FS, buffer);
            FS.Dispose();

            return retWrite;
        }

        /// <summary>
        /// BinaryWriter로 writer
        /// </summary>
        /// <param name="FS"></param>
        /// <param name="buffer"></param>
        public int WriteFiles(FileStream FS, byte[] buffer)
        {
            // Codes: -1 null stream, -2 not writable, -3 IOException, -4 other exception. FS is
            // closed in finally, so the stream cannot be reused after this call.
            try
            {
                _szLastErrorMessage = "";

                //현재 파일스트림의 유효성 검증
                if (FS == null)
                {
                    _szLastErrorMessage = "현재 스트림이 잘못 되었습니다.";
                    return -1;
                }

                //쓰기가 가능한 상태인지 확인
                if (!FS.CanWrite)
                {
                    _szLastErrorMessage = "현재 스트림이 쓰기를 지원하지 않습니다.";
                    return -2;
                }

                // Writes the whole array from offset 0 and flushes before the close in finally.
                FS.Write(buffer, 0, buffer.Length);
                FS.Flush();
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                return -3;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                return -4;
            }
            finally
            {
                FS.Close();
            }

            return 0;
        }

        /// <summary>
        /// 텍스트(String) 형식 Writer
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="sData"></param>
        public int WriteFiles(string sPath, string sData)
        {
            // The empty crypto_gbn makes the full overload write the text unchanged.
            return WriteFiles(sPath, sData, "", "");
        }

        /// <summary>
        /// Codes: -1 empty path, -2 IOException, -3 other exception. Otherwise the stream
        /// overload's code, or a negative Sphinx code, is returned. As with the byte version, the
        /// file is truncated before any crypto step runs.
        /// </summary>
        public int WriteFiles(string sPath, string sData, string crypto_gbn, string write_gbn)
        {
            FileStream FS = null;
            int iRet = -1;
            try
            {
                _szLastErrorMessage = "";

                //파일 경로 유효성 검증
                if (Validation(sPath) != 0)
                    return -1;

                //파일스트림 쓰기모드로 오픈
                FS = new FileStream(sPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);

                //Sphinx DB 연동 시 암호화 ( 암호화 or 복호화)
                if (crypto_gbn.ToUpper() == "SPHINXDB")
                {
                    string sEnc;
                    // Mode "E" writes the encrypted text. Any other mode writes the decrypted
                    // text. The stream overload closes FS, so no close is needed after a
                    // successful write.
                    if (write_gbn == "E")
                    {
                        //sData 암호화
                        iRet = _Sphinx.EncryptToBase64(sData, out sEnc);
                        if (iRet >= 0)
                            return WriteFiles(FS, sEnc); //sData 파일쓰기

                        _szLastErrorMessage = _Sphinx.LastErrorMessage;
                        FS.Close();

                        return iRet;
                    }
                    else
                    {
                        //sData 복호화
                        iRet = _Sphinx.DecryptToBase64(sData, out sEnc);

                        if (iRet >= 0)
                            return WriteFiles(FS, sEnc); //sData 파일쓰기

                        _szLastErrorMessage = _Sphinx.LastErrorMessage;
                        FS.Close();

                        return iRet;
                    }
                }
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                if (FS != null) FS.Close();
                return -2;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                if (FS != null) FS.Close();
                return -3;
            }

            // Reached when crypto_gbn is not "SPHINXDB": sData is written as is, and the Dispose
            // after it repeats a close already done inside.
            iRet = WriteFiles(FS, sData);
            FS.Dispose();

            return iRet;
        }

        /// <summary>
        /// StreamWriter 로 writer
        /// </summary>
        /// <param name="FS"></param>
        /// <param name="sData"></param>
        public int WriteFiles(FileStream FS, string sData)
        {
            // Codes: -1 null stream, -2 not writable, -3 IOException, -4 other exception. The
            // writer and the stream are both closed in finally.
            StreamWriter writer = null;

            try
            {
                _szLastErrorMessage = "";

                //현재 파일스트림의 유효성 검증
                if (FS == null)
                {
                    _szLastErrorMessage = "현재 스트림이 잘못 되었습니다.";
                    return -1;
                }

                //쓰기가 가능한 상태인지 확인
                if (!FS.CanWrite)
                {
                    _szLastErrorMessage = "현재 스트림이 쓰기를 지원하지 않습니다.";
                    return -2;
                }

                // StreamWriter(Stream) encodes as UTF-8 without a byte-order mark. The flush
                // pushes the text into FS before the closes below.
                writer = new StreamWriter(FS);
                writer.Write(sData);
                writer.Flush();
            }
            catch (IOException iex)
            {
                _szLastErrorMessage = iex.Message;
                return -3;
            }
            catch (Exception ex)
            {
                _szLastErrorMessage = ex.Message;
                return -4;
            }
            finally
            {
                //파일스트림라이터 핸들해제
                writer?.Close();
                // Closing the writer already closes FS, so this repeats a close on an
                // already-closed stream, which FileStream tolerates. The null checks cover the
                // case where FS was null.
                FS?.Close();
            }

            return 0;
        }
        #endregion
    }
}
