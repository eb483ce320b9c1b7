/*
 * Binds a native calculation library that ships as two builds, Aserep64.dll and Aserep32.dll, and
 * gives managed code one entry per native function whatever the process bitness. Each native
 * function is declared twice with the same entry point, once per file name. Each internal wrapper
 * checks Environment.Is64BitProcess and forwards to the matching declaration, so only the build
 * matching the process is ever bound. Load can map that build from a chosen directory beforehand,
 * and UnLoad releases the handle Load returned. Results come back through ref parameters, and only
 * Tv_hp also returns a value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SelectConfiguration
{
    /// <summary>
    /// The class is static and holds no state; the only thing it consults is the process bitness,
    /// which cannot change while the process runs, so every call from one process reaches the same
    /// build.
    /// </summary>
    static class Aserep
    {
        /// <summary>
        /// CharSet.None is treated as ANSI, and since ExactSpelling is not set the runtime binds
        /// the ANSI export LoadLibraryA, so the path must be representable in the system code page.
        /// The function returns IntPtr.Zero when the file cannot be loaded.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "LoadLibrary", CharSet = CharSet.None)]
        private static extern IntPtr LoadLibrary([MarshalAs(
                                               UnmanagedType.LPStr)] string lpModuleName);

        /// <summary>
        /// Returns nonzero on success and zero on failure, as Win32 does; UnLoad discards this
        /// value.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "FreeLibrary", CharSet = CharSet.None)]
        private static extern int FreeLibrary(IntPtr libraryPointer);

        #region Import functions
        /// <summary>
        /// Each pair shares one entry point and signature and differs only in the file name. The
        /// runtime loads the named file on the first call to a declaration, not at startup, so a
        /// 64-bit process never looks for the 32-bit file, and the reverse. StdCall takes effect
        /// only for the 32-bit build, because x64 Windows has a single calling convention.
        /// </summary>
        [DllImport("Aserep64.dll", EntryPoint = "ILK_p_D", CallingConvention = CallingConvention.StdCall)]
        private static extern int ILK_p_D_64bits([MarshalAs(UnmanagedType.LPStr)] string Refr, double T, ref double pD);

        [DllImport("Aserep32.dll", EntryPoint = "ILK_p_D", CallingConvention = CallingConvention.StdCall)]
        private static extern int ILK_p_D_32bits([MarshalAs(UnmanagedType.LPStr)] string Refr, double T, ref double pD);

        [DllImport("Aserep64.dll", EntryPoint = "ILK_p_B", CallingConvention = CallingConvention.StdCall)]
        private static extern int ILK_p_B_64bits([MarshalAs(UnmanagedType.LPStr)] string Refr, double T, ref double pB);

        [DllImport("Aserep32.dll", EntryPoint = "ILK_p_B", CallingConvention = CallingConvention.StdCall)]
        private static extern int ILK_p_B_32bits([MarshalAs(UnmanagedType.LPStr)] string Refr, double T, ref double pB);

        /// <summary>
        /// From here on the string parameters carry no MarshalAs, but with the default charset a C#
        /// string is still passed as a null-terminated ANSI pointer, the same as the explicit LPStr
        /// above. These declarations return void, unlike ILK_p_D and ILK_p_B, which return int.
        /// </summary>
        [DllImport("Aserep64.dll", EntryPoint = "ILK_h_L", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_h_L_64bits(string Refr, double T, ref double hB);

        [DllImport("Aserep32.dll", EntryPoint = "ILK_h_L", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_h_L_32bits(string Refr, double T, ref double hB);

        [DllImport("Aserep64.dll", EntryPoint = "ILK_h_V", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_h_V_64bits(string Refr, double T, double P, ref double vD);

        [DllImport("Aserep32.dll", EntryPoint = "ILK_h_V", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_h_V_32bits(string Refr, double T, double P, ref double vD);

        [DllImport("Aserep64.dll", EntryPoint = "ILK_t_D", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_t_D_64bits(string Refr, double p, ref double T);

        [DllImport("Aserep32.dll", EntryPoint = "ILK_t_D", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_t_D_32bits(string Refr, double p, ref double T);

        [DllImport("Aserep64.dll", EntryPoint = "ILK_V_V", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_V_V_64bits(string Refr, double T, double p, ref double v);

        [DllImport("Aserep32.dll", EntryPoint = "ILK_V_V", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_V_V_32bits(string Refr, double T, double p, ref double v);

        [DllImport("Aserep64.dll", EntryPoint = "ILK_s_V", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_s_V_64bits(string Refr, double T, double p, ref double s);

        [DllImport("Aserep32.dll", EntryPoint = "ILK_s_V", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_s_V_32bits(string Refr, double T, double p, ref double s);

        [DllImport("Aserep64.dll", EntryPoint = "ILK_t_B", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_t_B_64bits(string Refr, double p, ref double T);

        [DllImport("Aserep32.dll", EntryPoint = "ILK_t_B", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_t_B_32bits(string Refr, double p, ref double T);

        [DllImport("Aserep64.dll", EntryPoint = "ILK_Set_Fluids", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_Set_Fluids_64bits(string path);

        [DllImport("Aserep32.dll", EntryPoint = "ILK_Set_Fluids", CallingConvention = CallingConvention.StdCall)]
        private static extern void ILK_Set_Fluids_32bits(string path);

        /// <summary>
        /// The CO2 entry points take every argument by reference, inputs included, so the native
        /// side gets pointers to the caller's variables, and any change it makes to t or v is
        /// visible to the caller as well as p. istoff must stay Int16 to match the two-byte value
        /// the callee reads.
        /// </summary>
        [DllImport("Aserep64.dll", EntryPoint = "PTVCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void PTVCO2_64bits(ref Double t, ref Double v,ref Int16 istoff,ref double p);

        [DllImport("Aserep32.dll", EntryPoint = "PTVCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void PTVCO2_32bits(ref Double t, ref Double v, ref Int16 istoff, ref double p);

        [DllImport("Aserep64.dll", EntryPoint = "TPVCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void TPVCO2_64bits(ref Double p, ref Double v, ref Int16 istoff, ref double t);

        [DllImport("Aserep32.dll", EntryPoint = "TPVCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void TPVCO2_32bits(ref Double p, ref Double v, ref Int16 istoff, ref double t);

        [DllImport("Aserep64.dll", EntryPoint = "HTVCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void HTVCO2_64bits(ref Double t, ref Double v, ref Int16 istoff, ref double h);

        [DllImport("Aserep32.dll", EntryPoint = "HTVCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void HTVCO2_32bits(ref Double t, ref Double v, ref Int16 istoff, ref double h);

        [DllImport("Aserep64.dll", EntryPoint = "STVCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void STVCO2_64bits(ref double t, ref double v, ref Int16 istoff, ref double s);

        [DllImport("Aserep32.dll", EntryPoint = "STVCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void STVCO2_32bits(ref double t, ref double v, ref Int16 istoff, ref double s);

        /// <summary>
        /// All four parameters are by reference, and there is no Refr argument, unlike the
        /// string-keyed functions.
        /// </summary>
        [DllImport("Aserep64.dll", EntryPoint = "KRITCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void KRITCO2_64bits(ref double p, ref double v, ref double t, ref double x);

        [DllImport("Aserep32.dll", EntryPoint = "KRITCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void KRITCO2_32bits(ref double p, ref double v, ref double t, ref double x);

        [DllImport("Aserep64.dll", EntryPoint = "VLPTCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void VLPTCO2_64bits(ref double p, ref double t, ref Int16 istoff, ref double v);

        [DllImport("Aserep32.dll", EntryPoint = "VLPTCO2", CallingConvention = CallingConvention.StdCall)]
        private static extern void VLPTCO2_32bits(ref double p, ref double t, ref Int16 istoff, ref double v);

        /// <summary>
        /// The marshaller passes the StringBuilder as a writable ANSI buffer sized by its Capacity
        /// and copies the text back after the call, so the caller must give it enough capacity for
        /// what the library writes.
        /// </summary>
        [DllImport("Aserep32.dll", EntryPoint = "fluid_file_date", CallingConvention = CallingConvention.StdCall)]
        private static extern void fluid_file_date_32bits(string Refr, StringBuilder output);

        [DllImport("Aserep64.dll", EntryPoint = "fluid_file_date", CallingConvention = CallingConvention.StdCall)]
        private static extern void fluid_file_date_64bits(string Refr, StringBuilder output);

        [DllImport("Aserep32.dll", EntryPoint = "Tv_TP_px", CallingConvention = CallingConvention.StdCall)]
        private static extern void Tv_TP_px_32bits(string Refr, double p, double x, ref double T, ref double v);

        [DllImport("Aserep64.dll", EntryPoint = "Tv_TP_px", CallingConvention = CallingConvention.StdCall)]
        private static extern void Tv_TP_px_64bits(string Refr, double p, double x, ref double T, ref double v);

        [DllImport("Aserep32.dll", EntryPoint = "library_version", CallingConvention = CallingConvention.StdCall)]
        private static extern void library_version_32bits(StringBuilder output);

        [DllImport("Aserep64.dll", EntryPoint = "library_version", CallingConvention = CallingConvention.StdCall)]
        private static extern void library_version_64bits(StringBuilder output);

        [DllImport("Aserep64.dll", EntryPoint = "p_C_T", CallingConvention = CallingConvention.StdCall)]
        private static extern void p_C_T_64bits(string Refr, double T, ref double p);

        [DllImport("Aserep32.dll", EntryPoint = "p_C_T", CallingConvention = CallingConvention.StdCall)]
        private static extern void p_C_T_32bits(string Refr, double T, ref double p);

        [DllImport("Aserep64.dll", EntryPoint = "v_L_Tp", CallingConvention = CallingConvention.StdCall)]
        private static extern void v_L_Tp_64bits(string Refr, double T, double p, ref double v);

        [DllImport("Aserep32.dll", EntryPoint = "v_L_Tp", CallingConvention = CallingConvention.StdCall)]
        private static extern void v_L_Tp_32bits(string Refr, double T, double p, ref double v);

        [DllImport("Aserep64.dll", EntryPoint = "v_Tp", CallingConvention = CallingConvention.StdCall)]
        private static extern void v_Tp_64bits(string Refr, double T, double p, ref double v);

        [DllImport("Aserep32.dll", EntryPoint = "v_Tp", CallingConvention = CallingConvention.StdCall)]
        private static extern void v_Tp_32bits(string Refr, double T, double p, ref double v);

        [DllImport("Aserep64.dll", EntryPoint = "T_B_p", CallingConvention = CallingConvention.StdCall)]
        private static extern void T_B_p_64bits(string Refr, double p, ref double T);

        [DllImport("Aserep32.dll", EntryPoint = "T_B_p", CallingConvention = CallingConvention.StdCall)]
        private static extern void T_B_p_32bits(string Refr, double p, ref double T);

        [DllImport("Aserep64.dll", EntryPoint = "v_B_T", CallingConvention = CallingConvention.StdCall)]
        private static extern void v_B_T_64bits(string Refr, double T, ref double v);

        [DllImport("Aserep32.dll", EntryPoint = "v_B_T", CallingConvention = CallingConvention.StdCall)]
        private static extern void v_B_T_32bits(string Refr, double T, ref double v);

        [DllImport("Aserep64.dll", EntryPoint = "visc_Tv", CallingConvention = CallingConvention.StdCall)]
        private static extern void visc_Tv_64bits(string Refr, double T, double v, ref double viscosity);

        [DllImport("Aserep32.dll", EntryPoint = "visc_Tv", CallingConvention = CallingConvention.StdCall)]
        private static extern void visc_Tv_32bits(string Refr, double T, double v, ref double viscosity);

        /// <summary>
        /// Unlike the other functions, Tv_hp returns a double as well as filling T and v, and its
        /// wrapper passes that value through unchanged.
        /// </summary>
        [DllImport("Aserep64.dll", EntryPoint = "Tv_hp", CallingConvention = CallingConvention.StdCall)]
        private static extern double Tv_hp_64bits(string Refr, double h, double p, ref double T, ref double v);

        [DllImport("Aserep32.dll", EntryPoint = "Tv_hp", CallingConvention = CallingConvention.StdCall)]
        private static extern double Tv_hp_32bits(string Refr, double h, double p, ref double T, ref double v);

        #endregion

        #region Manipula dll Aserep

        /// <summary>
        /// Check 32 or 64 bits execution and calls the suitable DLL
        /// </summary>
        /// <param name="path2Library"></param>
        /// <returns></returns>
        public static IntPtr Load(string path2Library)
        {
            // Path.Combine appends the file name for the process bitness to the given directory,
            // e.g. lib becomes lib\Aserep64.dll in a 64-bit process. Windows reuses a module
            // already loaded under the same file name, so calling this before any wrapper makes
            // the later DllImport calls, which name only the file, bind to this copy rather than
            // one found by the default search. A failed load returns IntPtr.Zero and raises no
            // exception, so the caller must check the handle.
            if (System.Environment.Is64BitProcess)
            {
                path2Library = System.IO.Path.Combine(path2Library, "Aserep64.dll");
            }
            else
            {
                path2Library = System.IO.Path.Combine(path2Library, "Aserep32.dll");
            }
            return LoadLibrary(path2Library);
        }

        /// <summary>
        /// Unload Aserep.dll
        /// </summary>
        /// <param name="libHandle"></param>
        public static void UnLoad(IntPtr libHandle)
        {
            // FreeLibrary only decrements the module's reference count, and its result is
            // discarded, so a failure raises nothing.
            FreeLibrary(libHandle);
        }
        #endregion

        #region Metodos Aserep

        internal static void library_version(StringBuilder output)
        {
            // The first wrapper called makes the runtime load the build. If Load was not used and
            // the file is not found by the default search, that first call throws
            // DllNotFoundException; a file of the wrong bitness throws BadImageFormatException.
            if (System.Environment.Is64BitProcess)
            {
                library_version_64bits(output);
            }
            else
            {
                library_version_32bits(output);
            }

        }

        internal static void fluid_file_date(string Refr, StringBuilder output)
        {
            if (System.Environment.Is64BitProcess)
            {
                fluid_file_date_64bits(Refr, output);
            }
            else
            {
                fluid_file_date_32bits(Refr, output);
            }
        }

        internal static void ILK_Set_Fluids(string path)
        {
            if (System.Environment.Is64BitProcess)
            {
                ILK_Set_Fluids_64bits(path);
            }
            else
            {
                ILK_Set_Fluids_32bits(path);
            }
        }

        /// <summary>
        /// Fills both T and v in one call. Because ref passes the current values in as well as out,
        /// both variables must be assigned before the call, as C# requires.
        /// </summary>
        internal static void Tv_TP_px(string Refr, double p, double x, ref double T, ref double v)
        {
            if (System.Environment.Is64BitProcess)
            {
                Tv_TP_px_64bits(Refr, p, x, ref T, ref v);
            }
            else
            {
                Tv_TP_px_32bits(Refr, p, x, ref T, ref v);
            }
        }

        internal static void p_C_T(string Refr, double T, ref double p)
        {
            if (System.Environment.Is64BitProcess)
            {
                p_C_T_64bits(Refr, T, ref p);
            }
            else
            {
                p_C_T_32bits(Refr, T, ref p);
            }
        }

        internal static void v_L_Tp(string Refr, double T, double p, ref double v)
        {
            if (System.Environment.Is64BitProcess)
            {
                v_L_Tp_64bits(Refr, T, p, ref v);
            }
            else
            {
                v_L_Tp_32bits(Refr, T, p, ref v);
            }
        }

        internal static void v_Tp(string Refr, double T, double p, ref double v)
        {
            if (System.Environment.Is64BitProcess)
            {
                v_Tp_64bits(Refr, T, p, ref v);
            }
            else
            {
                v_Tp_32bits(Refr, T, p, ref v);
            }
        }

        internal static void T_B_p(string Refr, double p, ref double T)
        {
            if (System.Environment.Is64BitProcess)
            {
                T_B_p_64bits(Refr, p, ref T);
            }
            else
            {
                T_B_p_32bits(Refr, p, ref T);
            }
        }

        internal static void v_B_T(string Refr, double T, ref double v)
        {
            if (System.Environment.Is64BitProcess)
            {
                v_B_T_64bits(Refr, T, ref v);
            }
            else
            {
                v_B_T_32bits(Refr, T, ref v);
            }
        }

        /// <summary>
        /// All four arguments are ref, so the caller has to initialize each of them before the call
        /// even if the library only writes to them.
        /// </summary>
        internal static void KRITCO2(ref double p, ref double v, ref double T, ref double x)
        {
            if (System.Environment.Is64BitProcess)
            {
                KRITCO2_64bits(ref p, ref v, ref T, ref x);
            }
            else
            {
                KRITCO2_32bits(ref p, ref v, ref T, ref x);
            }
        }

        /// <summary>
        /// isoff is forwarded to the native istoff parameter; the names differ, but binding is by
        /// position, so the argument order must match the declaration.
        /// </summary>
        internal static void PTVCO2(ref double T, ref double v, ref short isoff, ref double p)
        {
            if (System.Environment.Is64BitProcess)
            {
                PTVCO2_64bits(ref T, ref v, ref isoff, ref p);
            }
            else
            {
                PTVCO2_32bits(ref T, ref v, ref isoff, ref p);
            }
        }

        /// <summary>
        /// The int returned by the native function is dropped here, so callers see only pD;
        /// ILK_p_B's wrapper does the same.
        /// </summary>
        internal static void ILK_p_D(string Refr, double T, ref double pD)
        {
            if (System.Environment.Is64BitProcess)
            {
                ILK_p_D_64bits(Refr, T, ref pD);
            }
            else
            {
                ILK_p_D_32bits(Refr, T, ref pD);
            }
        }

        internal static void ILK_p_B(string Refr, double T, ref double pB)
        {
            if (System.Environment.Is64BitProcess)
            {
                ILK_p_B_64bits(Refr, T, ref pB);
            }
            else
            {
                ILK_p_B_32bits(Refr, T, ref pB);
            }
        }

        /// <summary>
        /// The argument order differs from PTVCO2: p comes first and T last, so moving a call
        /// between the two needs the arguments reordered, not just the name changed.
        /// </summary>
        internal static void TPVCO2(ref double p, ref double v, ref short isoff, ref double T)
        {
            if (System.Environment.Is64BitProcess)
            {
                TPVCO2_64bits(ref p, ref v, ref isoff, ref T);
            }
            else
            {
                TPVCO2_32bits(ref p, ref v, ref isoff, ref T);
            }
        }

        internal static void ILK_t_D(string Refr, double p, ref double T)
        {
            if (System.Environment.Is64BitProcess)
            {
                ILK_t_D_64bits(Refr, p, ref T);
            }
            else
            {
                ILK_t_D_32bits(Refr, p, ref T);
            }
        }

        internal static void ILK_t_B(string Refr, double p, ref double T)
        {
            if (System.Environment.Is64BitProcess)
            {
                ILK_t_B_64bits(Refr, p, ref T);
            }
            else
            {
                ILK_t_B_32bits(Refr, p, ref T);
            }
        }

        internal static void ILK_h_L(string Refr, double T, ref double hB)
        {
            if (System.Environment.Is64BitProcess)
            {
                ILK_h_L_64bits(Refr, T, ref hB);
            }
            else
            {
                ILK_h_L_32bits(Refr, T, ref hB);
            }
        }

        internal static void VLPTCO2(ref double p, ref double T, ref short isoff, ref double v)
        {
            if (System.Environment.Is64BitProcess)
            {
                VLPTCO2_64bits(ref p, ref T, ref isoff, ref v);
            }
            else
            {
                VLPTCO2_32bits(ref p, ref T, ref isoff, ref v);
            }
        }

        internal static void HTVCO2(ref double T, ref double v, ref short istoff, ref double h)
        {
            if (System.Environment.Is64BitProcess)
            {
                HTVCO2_64bits(ref T, ref v, ref istoff, ref h);
            }
            else
            {
                HTVCO2_32bits(ref T, ref v, ref istoff, ref h);
            }
        }

        internal static void ILK_h_V(string Refr, double T, double p, ref double vD)
        {
            if (System.Environment.Is64BitProcess)
            {
                ILK_h_V_64bits(Refr, T, p, ref vD);
            }
            else
            {
                ILK_h_V_32bits(Refr, T, p, ref vD);
            }
        }

        internal static void ILK_V_V(string Refr, double T, double p, ref double v)
        {
            if (System.Environment.Is64BitProcess)
            {
                ILK_V_V_64bits(Refr, T, p, ref v);
            }
            else
            {
                ILK_V_V_32bits(Refr, T, p, ref v);
            }
        }

        internal static void STVCO2(ref double T, ref double v, ref short istoff, ref double s)
        {
            if (System.Environment.Is64BitProcess)
            {
                STVCO2_64bits(ref T, ref v, ref istoff, ref s);
            }
            else
            {
                STVCO2_32bits(ref T, ref v, ref istoff, ref s);
            }
        }

        internal static void ILK_s_V(string Refr, double T, double p, ref double s)
        {
            if (System.Environment.Is64BitProcess)
            {
                ILK_s_V_64bits(Refr, T, p, ref s);
            }
            else
            {
                ILK_s_V_32bits(Refr, T, p, ref s);
            }
        }

        /// <summary>
        /// Each branch returns directly, so callers get exactly the native return value of the
        /// build in use.
        /// </summary>
        internal static double Tv_hp(string Refr, double h, double p, ref double T, ref double v)
        {
            if (System.Environment.Is64BitProcess)
            {
                return Tv_hp_64bits(Refr, h, p, ref T, ref v);
            }
            else
            {
                return Tv_hp_32bits(Refr, h, p, ref T, ref v);
            }

        }

        /// <summary>
        /// Follows the same pattern as every wrapper here: both branches pass identical arguments,
        /// so adding a native function takes two declarations that differ only in file name and one
        /// wrapper like this.
        /// </summary>
        internal static void visc_Tv(string Refr, double T, double v, ref double viscosity)
        {
            if (System.Environment.Is64BitProcess)
            {
                visc_Tv_64bits(Refr, T, v, ref viscosity);
            }
            else
            {
                visc_Tv_32bits(Refr, T, v, ref viscosity);
            }
        }
        #endregion
    }
}
