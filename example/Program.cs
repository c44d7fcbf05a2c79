/*
 * Loads a raw block file, copies its leading bytes into unmanaged memory, marshals them into the
 * named struct type of AccessFiles.Ams and prints every field. Main resolves the type, checks that
 * the file holds enough bytes, then hands the struct to Print, which recurses into nested structs
 * with growing indent.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using AccessFiles.Ams;

namespace AccessFiles.Ams.Example
{
    /// <summary>
    /// Reads a block file into a struct of AccessFiles.Ams and prints its fields:
    /// dotnet run --project example -- &lt;struct name&gt; &lt;block file&gt;
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // GetType with throwOnError true throws when args[0] names no type in the struct
            // assembly; too few arguments throw before anything is read.
            Type type = typeof(ST_AmsRouteEntry).Assembly.GetType("AccessFiles.Ams." + args[0], true);
            byte[] block = File.ReadAllBytes(args[1]);
            // Only the first size bytes are copied, so extra bytes in a longer file are ignored,
            // while a shorter file stops with exit code 1.
            int size = Marshal.SizeOf(type);
            if (block.Length < size)
            {
                Console.WriteLine($"{args[1]} holds {block.Length} bytes; {type.Name} needs {size}");
                return 1;
            }

            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(block, 0, ptr, size);
                Print(Marshal.PtrToStructure(ptr, type), "");
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return 0;
        }

        private static void Print(object value, string indent)
        {
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object fieldValue = field.GetValue(value);
                if (fieldValue is byte[] bytes)
                {
                    Console.WriteLine($"{indent}{field.Name}: {Convert.ToHexString(bytes)}");
                }
                else if (field.FieldType.IsValueType && !field.FieldType.IsPrimitive && !field.FieldType.IsEnum)
                {
                    Console.WriteLine($"{indent}{field.Name}:");
                    Print(fieldValue, indent + "  ");
                }
                else
                {
                    Console.WriteLine($"{indent}{field.Name}: {fieldValue}");
                }
            }
        }
    }
}
