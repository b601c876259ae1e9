/*
 * Hooks the current AppDomain's AssemblyResolve event and answers failed loads from resources
 * embedded in the declaring assembly. OnAssemblyResolve checks its cache, then already-loaded
 * assemblies with the same simple name, then a manifest resource named by a fixed prefix plus the
 * Base64 hash of the short name. Resource bytes are loaded in memory or, if the runtime rejects
 * them, written under the temp directory and loaded from that file. Two static hashtables, shared
 * by every resolve and guarded by one lock, remember results and written files; most one-line
 * helpers wrap a single framework call on object-typed arguments.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace RuntimeAssemblies
{
	internal partial class EmbeddedAssemblyResolver
	{
		/// <summary>
		/// Registers OnAssemblyResolve; the attached flag makes later calls do nothing, so repeated
		/// Attach calls add no second handler.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Attach()
		{
			if (!EmbeddedAssemblyResolver.attached)
			{
				EmbeddedAssemblyResolver.attached = true;
				AppDomain appDomain = (AppDomain)EmbeddedAssemblyResolver.GetCurrentDomain();
				EmbeddedAssemblyResolver.AddAssemblyResolveHandler(appDomain, new ResolveEventHandler(EmbeddedAssemblyResolver.OnAssemblyResolve));
			}
		}

		/// <summary>
		/// Runs when the runtime fails to find an assembly; returns the assembly to use, or null so
		/// the load fails as it would without a handler.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Assembly OnAssemblyResolve(object sender, object args)
		{
			// The whole lookup runs under a lock on the cache table, so concurrent resolves are
			// serialized and cannot both extract or add the same name.
			Hashtable obj = (Hashtable)EmbeddedAssemblyResolver.loadedAssemblies;
			lock (obj)
			{
				string text = (string)EmbeddedAssemblyResolver.Trim(EmbeddedAssemblyResolver.GetResolveName(args));
				Assembly assembly = (Assembly)EmbeddedAssemblyResolver.HashtableGet(EmbeddedAssemblyResolver.loadedAssemblies, text);
				if (assembly == null)
				{
					try
					{
						string shortName = (string)EmbeddedAssemblyResolver.GetShortName(text);
						// Compares simple names upper-cased on both sides, so a request for "foo"
						// matches a loaded "Foo" whatever its version; the match is returned
						// without being cached, and any exception here is swallowed so the
						// resource path is tried next.
						foreach (Assembly assembly2 in (Assembly[])EmbeddedAssemblyResolver.GetAssemblies(EmbeddedAssemblyResolver.GetCurrentDomain()))
						{
							if (EmbeddedAssemblyResolver.StringEquals(EmbeddedAssemblyResolver.ToUpper(EmbeddedAssemblyResolver.GetSimpleName(EmbeddedAssemblyResolver.GetAssemblyName(assembly2))), EmbeddedAssemblyResolver.ToUpper(shortName)))
							{
								return assembly2;
							}
						}
					}
					catch
					{
					}
				}
				// Reached only on a cache miss with no loaded match; a cached assembly skips
				// straight to the final return.
				if (assembly == null)
				{
					try
					{
						// Sets the process-wide RSACryptoServiceProvider.UseMachineKeyStore flag
						// to true, and it stays set after this method returns.
						EmbeddedAssemblyResolver.SetUseMachineKeyStore(true);
						string name = (string)EmbeddedAssemblyResolver.GetShortName(text);
						// The short name is hashed as UTF-16 bytes, and the Base64 text of that
						// hash, after a fixed prefix, forms the resource name.
						byte[] array = (byte[])EmbeddedAssemblyResolver.GetBytes(EmbeddedAssemblyResolver.GetUnicodeEncoding(), name);
						string name2 = (string)EmbeddedAssemblyResolver.Concat(EmbeddedAssemblyResolver.GetString(192434), EmbeddedAssemblyResolver.ToBase64(EmbeddedAssemblyResolver.ComputeHash(array)));
						// Resources are read from the assembly defining the type behind a metadata
						// token; a missing resource yields null and the method returns null.
						object obj2 = EmbeddedAssemblyResolver.GetManifestResourceStream(EmbeddedAssemblyResolver.GetTypeFromHandle(EmbeddedAssemblyResolver.ResolveTypeHandle(33555150)).Assembly, name2);
						if (obj2 != null)
						{
							try
							{
								BinaryReader binaryReader = new BinaryReader((Stream)obj2);
								// Rewinds to the start and sizes the buffer to the full stream
								// length before reading it in one call.
								EmbeddedAssemblyResolver.SetPosition(EmbeddedAssemblyResolver.GetBaseStream(binaryReader), 0L);
								byte[] array2 = new byte[EmbeddedAssemblyResolver.GetLength(obj2)];
								EmbeddedAssemblyResolver.Read(binaryReader, array2, 0, array2.Length);
								EmbeddedAssemblyResolver.CloseReader(binaryReader);
								// Set when Assembly.Load rejects the bytes with FileLoadException
								// or BadImageFormatException; any other exception reaches the
								// outer catch and ends in null.
								bool flag = false;
								Assembly assembly3 = null;
								try
								{
									assembly3 = (Assembly)EmbeddedAssemblyResolver.LoadFromBytes(array2);
								}
								catch (FileLoadException)
								{
									flag = true;
								}
								catch (BadImageFormatException)
								{
									flag = true;
								}
								// Fallback path: write the bytes to disk and load from the file
								// instead of from memory.
								if (flag)
								{
									// The file goes to the temp directory, then a folder named
									// after the resource, then the short name plus a fixed suffix,
									// so each resource gets its own folder.
									string text2 = (string)EmbeddedAssemblyResolver.CombinePath(EmbeddedAssemblyResolver.GetTempPath(), name2);
									string text3 = (string)EmbeddedAssemblyResolver.CombinePath(text2, EmbeddedAssemblyResolver.Concat(name, EmbeddedAssemblyResolver.GetString(66788)));
									// Writes the file when it is absent or not yet recorded by
									// this process, so the first request per process overwrites
									// any earlier copy.
									if (!EmbeddedAssemblyResolver.FileExists(text3) || !EmbeddedAssemblyResolver.ContainsKey(EmbeddedAssemblyResolver.extractedFiles, text3))
									{
										try
										{
											// Records the path before writing; failures creating
											// the folder or file are ignored and the load below is
											// still attempted.
											EmbeddedAssemblyResolver.HashtableSet(EmbeddedAssemblyResolver.extractedFiles, text3, null);
											if (!EmbeddedAssemblyResolver.DirectoryExists(EmbeddedAssemblyResolver.GetDirectoryName(text3)))
											{
												EmbeddedAssemblyResolver.CreateDirectory(EmbeddedAssemblyResolver.GetDirectoryName(text3));
											}
											Stream stream = new FileStream(text3, FileMode.Create, FileAccess.Write);
											EmbeddedAssemblyResolver.WriteBytes(stream, array2, 0, array2.Length);
											EmbeddedAssemblyResolver.CloseStream(stream);
										}
										catch
										{
										}
									}
									// If LoadFile throws here, the outer catch turns it into a
									// null result and nothing is cached.
									assembly3 = (Assembly)EmbeddedAssemblyResolver.LoadFromFile(text3);
									EmbeddedAssemblyResolver.HashtableAdd(EmbeddedAssemblyResolver.loadedAssemblies, text, assembly3);
								}
								else
								{
									// Caches the in-memory load under the full requested name so
									// later requests hit the table first.
									EmbeddedAssemblyResolver.HashtableAdd(EmbeddedAssemblyResolver.loadedAssemblies, text, assembly3);
								}
								return assembly3;
							}
							catch (Exception)
							{
							}
						}
						return null;
					}
					catch (Exception)
					{
						return null;
					}
				}
				return assembly;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string ExtractShortName(object a)
		{
			string text = (string)EmbeddedAssemblyResolver.Trim(a);
			int num = text.IndexOf(',');
			if (num >= 0)
			{
				text = text.Substring(0, num);
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EmbeddedAssemblyResolver()
		{
			EmbeddedAssemblyResolver.InitializeInstance(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentDomain ()
		{
			return AppDomain.CurrentDomain;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddAssemblyResolveHandler(object a, object c)
		{
			((AppDomain)a).AssemblyResolve += (ResolveEventHandler)c;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResolveName(object a)
		{
			return ((ResolveEventArgs)a).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Trim(object a)
		{
			return ((string)a).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object HashtableGet(object a, object c)
		{
			return ((Hashtable)a)[c];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetShortName(object a)
		{
			return EmbeddedAssemblyResolver.ExtractShortName(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAssemblies(object a)
		{
			return ((AppDomain)a).GetAssemblies();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAssemblyName(object a)
		{
			return ((Assembly)a).GetName();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSimpleName(object a)
		{
			return ((AssemblyName)a).Name;
		}

		/// <summary>
		/// Upper-cases with the current culture's casing rules.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToUpper(object a)
		{
			return ((string)a).ToUpper();
		}

		/// <summary>
		/// Plain case-sensitive string equality; callers upper-case both sides first to match
		/// regardless of case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringEquals(object a, object c)
		{
			return (string)a == (string)c;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetUseMachineKeyStore(bool a)
		{
			RSACryptoServiceProvider.UseMachineKeyStore = a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetUnicodeEncoding()
		{
			return Encoding.Unicode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBytes(object a, object c)
		{
			return ((Encoding)a).GetBytes((string)c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetString(int a)
		{
			return RuntimeStrings.StringDecryptor.GetString(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ComputeHash(object a)
		{
			return RuntimeStrings.StringDecryptor.ComputeHash(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToBase64(object a)
		{
			return Convert.ToBase64String((byte[])a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Concat(object a, object c)
		{
			return string.Concat((string)a, (string)c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			// Delegates to MetadataTokenResolver, which resolves tokens against this assembly's
			// first module.
			return RuntimeMetadata.MetadataTokenResolver.ResolveTypeHandle(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle a)
		{
			return Type.GetTypeFromHandle(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetManifestResourceStream(object a, object c)
		{
			return ((Assembly)a).GetManifestResourceStream((string)c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBaseStream(object a)
		{
			return ((BinaryReader)a).BaseStream;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPosition(object a, long c)
		{
			((Stream)a).Position = c;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static long GetLength(object a)
		{
			return ((Stream)a).Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int Read(object a, object c, int d, int e)
		{
			return ((BinaryReader)a).Read((byte[])c, d, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloseReader(object a)
		{
			((BinaryReader)a).Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LoadFromBytes(object a)
		{
			return Assembly.Load((byte[])a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTempPath()
		{
			return Path.GetTempPath();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CombinePath(object a, object c)
		{
			return Path.Combine((string)a, (string)c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool FileExists(object a)
		{
			return File.Exists((string)a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ContainsKey(object a, object c)
		{
			return ((Hashtable)a).ContainsKey(c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HashtableSet(object a, object c, object d)
		{
			((Hashtable)a)[c] = d;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDirectoryName(object a)
		{
			return Path.GetDirectoryName((string)a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DirectoryExists(object a)
		{
			return Directory.Exists((string)a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateDirectory(object a)
		{
			return Directory.CreateDirectory((string)a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteBytes(object a, object c, int d, int e)
		{
			((Stream)a).Write((byte[])c, d, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloseStream(object a)
		{
			((Stream)a).Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LoadFromFile(object a)
		{
			return Assembly.LoadFile((string)a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HashtableAdd(object a, object c, object d)
		{
			((Hashtable)a).Add(c, d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ExitLock(object a)
		{
			Monitor.Exit(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int IndexOf(object a, char c)
		{
			return ((string)a).IndexOf(c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Substring(object a, int c, int d)
		{
			return ((string)a).Substring(c, d);
		}

		/// <summary>
		/// Maps trimmed full assembly names to loaded assemblies; the same object is the lock for
		/// OnAssemblyResolve.
		/// </summary>
		private static object loadedAssemblies = new Hashtable();

		/// <summary>
		/// Temp file paths written in this process; only the keys matter, values are stored as
		/// null.
		/// </summary>
		private static object extractedFiles = new Hashtable();

		/// <summary>
		/// Set by the first Attach call.
		/// </summary>
		private static bool attached = false;
	}
}
