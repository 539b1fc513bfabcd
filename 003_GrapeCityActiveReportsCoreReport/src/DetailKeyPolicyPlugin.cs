/*
 * A plugin that is its own overlay detail-key policy. queryInterface hands back this instance for
 * any of three plugin paths, and _buildOverlayDetailKeyPolicy returns the same object.
 * _containsDetailKey decides whether a chart point's key matches any entry in a list of keys.
 */
using System;
using System.Collections.Generic;
using v1 = GrapeCity.DataVisualization.Chart.Expressions.v1;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class DetailKeyPolicyPlugin:IDetailKeyPolicyProvider,IInterfaceQuery,IDetailKeyPolicy,IPlugin
    {
        public DetailKeyPolicyPlugin(){
            Name="correlate";
            Type="policy";
            priority=0;
        }
        public IDetailKeyPolicy _buildOverlayDetailKeyPolicy(){
            return this;
        }
        /// <summary>
        /// Returns true at the first key that matches and false when none do, so duplicate keys
        /// change nothing.
        /// </summary>
        public bool _containsDetailKey(List<AggregateValue> keys,IPointKeyProvider point){
            // A null key list means no filtering, so every point matches.
            if(keys==null){
                return true;
            }
            // When the list exists but the point is null, nothing can match.
            if(point==null){
                return false;
            }
            foreach(var key in keys)
            {
                if(ChartOptionConverter._isDataEqualsConfigData(point._key(),key))return true;
                var pointKey=point._key();
                // A null configured key counts as a match for a point whose key is the empty
                // string.
                if(key==(AggregateValue)null&&pointKey==(AggregateValue)"")
                {
                    return true;
                }
                if(pointKey!=(AggregateValue)null)
                {
                    if(PolygonHelper.AreSameReference(key,(AggregateValue)(pointKey+(AggregateValue)"")))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public string Name{get;private set;}
        public string Type{get;private set;}
        public double priority{get;private set;}
        public IInterfaceQuery queryInterface(string key){
            if(key==v1.overlayDetailKeyPolicyPluginPath
            ||key==v1.overlayDetailKeyPolicyProviderPath
            ||key==v1.overlayDetailKeyPolicyPath)return this;
            return null;
        }
    }
}
