namespace ASP {
}
