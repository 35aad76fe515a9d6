/*
 * Incoming material data with a name, a price and a count.
 */
namespace VELRAREN.Requests;

public class MaterialRequest
{

    public string Name { get; set; }
    public double Price { get; set; }
    public int Count { get; set; }
   
    
}
