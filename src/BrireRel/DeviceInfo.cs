/*
 * Grades an Android device as Low, Medium or High from three readings: the CPU clock from Unity's
 * SystemInfo, the API level read through JNI, and system memory. Init resets every grade to
 * Undefined and then runs the Android grading. That grading sets the three part grades and
 * combines them into one score by multiplying their enum values. The grades are static and can
 * only be set inside the class, so callers must call Init before reading them. Until then the
 * grades hold the enum default, Low (0).
 */
using System;
using UnityEngine;
namespace BrireRel
{

    /// <summary>
    /// 硬件信息
    /// </summary>
    public static class DeviceInfo
    {
        public static readonly bool showDebug;

        public static void Log(object _messagem, UnityEngine.Object _context = null)
        {
        }

        public static void LogWarning(object _messagem, UnityEngine.Object _context = null)
        {
        }

        /// <summary>
        /// The values are chosen for the product used in grading: Low is 0, so any Low part makes
        /// the score 0, and products of Medium (2) and High (4) can only be 8, 16, 32 or 64.
        /// </summary>
        public enum HardwareLevel
        {
            //信息错误
            Undefined = -1,

            //低
            Low = 0,

            //中
            Medium = 1 + 1,
            //高

            High = 2 + 2
        }

        /// <summary>
        /// 当前总体水平
        /// </summary>
        public static HardwareLevel current_TotalLevel { get; private set; }
        /// <summary>
        /// CPU
        /// </summary>
        public static HardwareLevel cpu_Level { get; private set; }
        /// <summary>
        /// 系统内存
        /// </summary>
        public static HardwareLevel sysMemory_Level { get; private set; }
        /// <summary>
        /// （安卓）系统版本
        /// </summary>
        public static HardwareLevel sysSDK_Level { get; private set; }

        /// <summary>
        /// Raw SDK_INT value, for example 29, which is graded into sysSDK_Level below.
        /// </summary>
        public static int androidSDK_Level { get; private set; }

        public static void Init()
        {
            // Resetting first means that if grading stops partway, the grades it never reached
            // read Undefined instead of values from an earlier run.
            current_TotalLevel = HardwareLevel.Undefined;
            cpu_Level = HardwareLevel.Undefined;
            sysMemory_Level = HardwareLevel.Undefined;
            sysSDK_Level = HardwareLevel.Undefined;

            Define_TotalLevel_Android();
        }

        private static void Define_TotalLevel_Android()
        {


            int cpu_level_low, cpu_level_medium;
            int android_level_low, android_level_medium;
            int memory_level_low, memory_level_medium;

            // Memory limits are in megabytes, as SystemInfo.systemMemorySize reports them: up to
            // 3000 is Low, up to 6000 is Medium, and above that is High. The CPU limits below are
            // 2000 and 2700 MHz.
            memory_level_low = 3 * 1000;
            memory_level_medium = 6 * 1000;

            // API levels up to 23 grade Low, 24 to 27 grade Medium, and 28 or above grade High.
            android_level_low = 23;
            android_level_medium = 27;

            cpu_level_low = 2 * 1000;
            cpu_level_medium = 27 * 100;

            int processorFrequency = SystemInfo.processorFrequency;
            int processorCount = SystemInfo.processorCount;
            string processType = SystemInfo.processorType;

            // Example: a 2400 MHz clock is above 2000 and at most 2700, so it grades Medium.
            if (processorFrequency <= cpu_level_low)
            {
                cpu_Level = HardwareLevel.Low;
            }
            else if (processorFrequency > cpu_level_low && processorFrequency <= cpu_level_medium)
            {
                cpu_Level = HardwareLevel.Medium;
            }
            else
            {
                cpu_Level = HardwareLevel.High;
            }

            androidSDK_Level = Andorid_GetSDKLevel();

            if (androidSDK_Level <= android_level_low)
            {

                sysSDK_Level = HardwareLevel.Low;
            }
            else if (androidSDK_Level > android_level_low && androidSDK_Level <= android_level_medium)
            {

                sysSDK_Level = HardwareLevel.Medium;
            }
            else if (androidSDK_Level > android_level_medium)
            {

                sysSDK_Level = HardwareLevel.High;
            }

            int memorySize = SystemInfo.systemMemorySize;
            if (memorySize <= memory_level_low)
            {
                sysMemory_Level = HardwareLevel.Low;
            }
            else if (memorySize > memory_level_low && memorySize <= memory_level_medium)
            {
                sysMemory_Level = HardwareLevel.Medium;
            }
            else
            {
                sysMemory_Level = HardwareLevel.High;
            }

            HardwareLevel A = cpu_Level;
            int B = (int)sysSDK_Level;
            int C = (int)sysMemory_Level;

            //算等级
            int totalpoint = ((int)A) * (B) * (C);

            // Example: a Medium CPU (2), High SDK (4) and High memory (4) give 32, which is graded
            // High. All Medium gives 8 and one High gives 16, both graded Medium. Any Low part
            // gives 0, so the total is Low.
            if (totalpoint <= 0)
            {
                current_TotalLevel = HardwareLevel.Low;
            }
            else if (totalpoint >= 8 && totalpoint <= 16)
            {
                current_TotalLevel = HardwareLevel.Medium;
            }
            else if (totalpoint >= 32 && totalpoint <= 64)
            {
                current_TotalLevel = HardwareLevel.High;
            }
            Log($"----设备信息----\r\nCPU型号:{processType}, " +
                $"\r\nCPU主频:{processorFrequency}, " +
                $"\r\nCPU核心数:{processorCount}, " +
                $"\r\n安卓系统版本:{androidSDK_Level}, " +
                $"\r\n系统内存:{memorySize},"
                );
            Log("评分情况,总分:" + totalpoint +
                    ",总体:" + current_TotalLevel + ", " +
                    "\nCPU: " + cpu_Level + ", " +
                    "\n安卓系统版本:" + sysSDK_Level + ", " +
                    "\nSysMemory:" + sysMemory_Level);
        }
        /// <summary>
        /// Reads the static int field SDK_INT of android.os.Build.VERSION through raw JNI. "I" is
        /// the JNI type signature for int.
        /// </summary>
        private static int Andorid_GetSDKLevel()
        {
            IntPtr jcBuild = AndroidJNI.FindClass("android.os.Build$VERSION");
            IntPtr sdkIntField = AndroidJNI.GetStaticFieldID(jcBuild, "SDK_INT", "I");
            return AndroidJNI.GetStaticIntField(jcBuild, sdkIntField);
        }
    }
}
