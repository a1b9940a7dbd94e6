/*
 * Element types with explicit values 0–10, listed in numeric order.
 */
namespace Domain.Hr;

public enum MxKdTypElementu
{
    MxKdElementZgrupowany = 0,
    MxKdSkladni = 1,
    MxKdParametr = 2,
    MxKdObciazenie = 3,
    MxKdNaliczenie = 4,
    MxKdElementKadrowy = 5,
    MxKdAtrybutKadrowyZgrupowany = 6,
    MxKdElementKadrowyZgrupowany = 7,
    MxKdElementKadrowyWidok = 8,
    Text = 9,
    Wybor = 10,
}
