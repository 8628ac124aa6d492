/*
 * Holds a UID range as two ints, both zero unless set.
 */
namespace Miletra.IT.Sensor.Unix.Dto;

public class UserUidMinMaxDto
{
    public int UidMin { get; set; }
    public int UidMax { get; set; }
}
