/*
 * Incoming work data with a name, a whole-number price and a count.
 */
namespace VELRAREN.Requests;

public class WorkRequest
{
    public string Name { get; set; }
    public int Price { get; set; }
    public int Count { get; set; }
}
