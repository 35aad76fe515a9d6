/*
 * Join between a Velraren and a catalog Work with a per-project whole-number price and count.
 */
namespace VELRAREN.Models;

public class VelrarenWork
{
    public Guid Id { get; set; }

    public Guid VelrarenId { get; set; }
    public Guid WorkId { get; set; }
    public int PriceEdit { get; set; }
    public int CountEdit { get; set; }
    

    public Velraren Velraren { get; set; }
    public Work Work { get; set; }
}
