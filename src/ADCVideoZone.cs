/*
 * Pairs a zone id string with an ADCVideoZoneType; the constructor sets both fields.
 */
using System;

public class ADCVideoZone {
    public ADCVideoZoneType zoneType;
    
    public string zoneId = String.Empty;
    
    public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType) {
        this.zoneId = newZoneId;
        this.zoneType = newVideoZoneType;
    }
}
