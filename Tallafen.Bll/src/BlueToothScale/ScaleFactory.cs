/*
 * Hands out one scale-data parser per scale name. Each parser is created by reflection on its
 * first request and reused afterwards, so any state a parser keeps lasts across calls.
 */
using System;
using System.Collections.Generic;
using Tallafen.Bll.BlueToothScale.ScaleGroup;

namespace Tallafen.Bll.BlueToothScale
{ /// <summary>
  /// 获取电子秤解析数据的工厂类.
  /// 达到的目的：返回处理不同电子秤解析数据的对象
  /// 工厂类，用来创建各种不同的电子秤对象，返回处理不同电子秤
  /// </summary>
    public static class ScaleFactory
    {
        private static Dictionary<string, AbsScaleAnalytic> analytics = new Dictionary<string, AbsScaleAnalytic>();

        /// <summary>
        /// 创建分析电子秤数据的对象
        /// </summary>
        /// <param name="companyname">电子秤名称</param>
        /// <returns>返回处理不同电子秤的对象</returns>
        public static AbsScaleAnalytic CreateAnalytic(string companyname)
        {
            AbsScaleAnalytic absanalytic = null;

            if (analytics.ContainsKey(companyname))
            {
                absanalytic = analytics[companyname];
            }
            else
            {
                // Builds the type name from the scale name; for example "SHYH" becomes
                // Tallafen.Bll.BlueToothScale.ScaleGroup.SHYHScale.
                string analyticTypeName = "Tallafen.Bll.BlueToothScale.ScaleGroup." + companyname + "Scale";
                // Type.GetType with false returns null for an unknown name, and
                // Activator.CreateInstance then throws before anything is cached. Names match
                // case-sensitively, and a null name already throws at ContainsKey.
                absanalytic = (AbsScaleAnalytic)Activator.CreateInstance(Type.GetType(analyticTypeName, false));
                analytics.Add(companyname, absanalytic);
            }

            return absanalytic;
        }
    }
}
